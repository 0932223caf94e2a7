/*
 * Models the conference programme: a ProgrammeDay pairs a UTC date string with its list of
 * EventPoint items, and each EventPoint carries an event's names, type, times, room, links,
 * favourite flag, abstracts and chairmen. ConferenceProgramme keeps its days in separate fields
 * rather than in a list.
 */
using System.Collections.Generic;

namespace FentaNia.Models
{
    public class ProgrammeDay : ISP.Xamarin.Toolkit.ViewModelBase
    {
        string dateUTC;
        public string DateUTC { get { return dateUTC; } set { SetProperty(ref dateUTC, value); } }

        /// <summary>
        /// A plain List, so SetProperty notifies only when the whole list is replaced, not when
        /// events are added or removed.
        /// </summary>
        List<EventPoint> events;
        public List<EventPoint> Events { get { return events; } set { SetProperty(ref events, value); } }
    }

    public class EventPoint : ISP.Xamarin.Toolkit.ViewModelBase
    {
        int id;
        public int Id { get { return id; } set { SetProperty(ref id, value); } }

        string name;
        public string Name { get { return name; } set { SetProperty(ref name, value); } }

        string shortName;
        public string ShortName { get { return shortName; } set { SetProperty(ref shortName, value); } }

        string description;
        public string Description { get { return description; } set { SetProperty(ref description, value); } }

        string eventType;
        public string EventType { get { return eventType; } set { SetProperty(ref eventType, value); } }

        string sessionType;
        public string SessionType { get { return sessionType; } set { SetProperty(ref sessionType, value); } }

        /// <summary>
        /// Dates and hours are strings with no parsing here, so any ordering or time arithmetic
        /// needs a conversion first.
        /// </summary>
        string dateUTC;
        public string DateUTC { get { return dateUTC; } set { SetProperty(ref dateUTC, value); } }

        string startHour;
        public string StartHour { get { return startHour; } set { SetProperty(ref startHour, value); } }

        string endHour;
        public string EndHour { get { return endHour; } set { SetProperty(ref endHour, value); } }

        string eventColor;
        public string EventColor { get { return eventColor; } set { SetProperty(ref eventColor, value); } }

        bool userFavourite;
        public bool UserFavourite { get { return userFavourite; } set { SetProperty(ref userFavourite, value); } }

        string streamingLink;
        public string StreamingLink { get { return streamingLink; } set { SetProperty(ref streamingLink, value); } }

        string recordingLink;
        public string RecordingLink { get { return recordingLink; } set { SetProperty(ref recordingLink, value); } }

        /// <summary>
        /// RoomId and RoomName are stored side by side, so changing the room means setting both to
        /// keep them consistent.
        /// </summary>
        int roomId;
        public int RoomId { get { return roomId; } set { SetProperty(ref roomId, value); } }

        string roomName;
        public string RoomName { get { return roomName; } set { SetProperty(ref roomName, value); } }

        /// <summary>
        /// Like Events, these lists notify only when replaced; ChairmanList reuses the UserInfo
        /// model that chat invitations use for participants.
        /// </summary>
        List<Abstract> abstractList;
        public List<Abstract> AbstractList { get { return abstractList; } set { SetProperty(ref abstractList, value); } }

        List<Coffee.Models.UserInfo> chairmanList;
        public List<Coffee.Models.UserInfo> ChairmanList { get { return chairmanList; } set { SetProperty(ref chairmanList, value); } }
    }

    public class ConferenceProgramme
    {
        
        /// <summary>
        /// Five fixed private fields, day1 to day5, so the class holds at most five days.
        /// </summary>
        ProgrammeDay day1;
        ProgrammeDay day2;
        ProgrammeDay day3;
        ProgrammeDay day4;
        ProgrammeDay day5;
        
    }
}
