using System.Collections.Generic;

namespace FentaNia.Models
{
    /// <summary>
    /// One point of the agenda as Agenda/GetAgendaItems sends it; colours are text for StringToColorConverter.
    /// </summary>
    public class AgendaItem : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        private string name;
        private string description;
        private string dateUTC;
        private string startHour;
        private string endHour;
        private string timeStart;
        private string timeEnd;
        private string timeInfo;
        private string roomName;
        private string room;
        private string eventType;
        private string eventTypeIcon;
        private string eventColor;
        private string categoryName;
        private string categoryColor;
        private string categoryIcon;
        private string typeName;
        private string typeColor;
        private string typeIcon;
        private string companyName;
        private string bgColor;
        private string textColor;
        private string photo;
        private bool favorite;
        private bool isFavourite;
        private bool isNotFavourite;
        private bool isAskingQuestion;
        private bool speakersVisible;
        private string collapseIcon;
        private int speakersHeight;
        private int moderatorHeight;
        private bool upperPanelVisible;
        private bool warningPanelVisible;
        private List<AgendaSpeaker> speakersList = new List<AgendaSpeaker>();
        private List<AgendaSpeaker> moderatorsList = new List<AgendaSpeaker>();

        public int Id { get { return id; } set { SetProperty(ref id, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public string Description { get { return description; } set { SetProperty(ref description, value); } }
        public string DateUTC { get { return dateUTC; } set { SetProperty(ref dateUTC, value); } }
        public string StartHour { get { return startHour; } set { SetProperty(ref startHour, value); } }
        public string EndHour { get { return endHour; } set { SetProperty(ref endHour, value); } }
        public string TimeStart { get { return timeStart; } set { SetProperty(ref timeStart, value); } }
        public string TimeEnd { get { return timeEnd; } set { SetProperty(ref timeEnd, value); } }
        public string TimeInfo { get { return timeInfo; } set { SetProperty(ref timeInfo, value); } }
        public string RoomName { get { return roomName; } set { SetProperty(ref roomName, value); } }
        public string Room { get { return room; } set { SetProperty(ref room, value); } }
        public string EventType { get { return eventType; } set { SetProperty(ref eventType, value); } }
        public string EventTypeIcon { get { return eventTypeIcon; } set { SetProperty(ref eventTypeIcon, value); } }
        public string EventColor { get { return eventColor; } set { SetProperty(ref eventColor, value); } }
        public string CategoryName { get { return categoryName; } set { SetProperty(ref categoryName, value); } }
        public string CategoryColor { get { return categoryColor; } set { SetProperty(ref categoryColor, value); } }
        public string CategoryIcon { get { return categoryIcon; } set { SetProperty(ref categoryIcon, value); } }
        public string TypeName { get { return typeName; } set { SetProperty(ref typeName, value); } }
        public string TypeColor { get { return typeColor; } set { SetProperty(ref typeColor, value); } }
        public string TypeIcon { get { return typeIcon; } set { SetProperty(ref typeIcon, value); } }
        public string CompanyName { get { return companyName; } set { SetProperty(ref companyName, value); } }
        public string BgColor { get { return bgColor; } set { SetProperty(ref bgColor, value); } }
        public string TextColor { get { return textColor; } set { SetProperty(ref textColor, value); } }
        public string Photo { get { return photo; } set { SetProperty(ref photo, value); } }
        public bool Favorite { get { return favorite; } set { SetProperty(ref favorite, value); } }
        public bool IsFavourite { get { return isFavourite; } set { SetProperty(ref isFavourite, value); } }
        public bool IsNotFavourite { get { return isNotFavourite; } set { SetProperty(ref isNotFavourite, value); } }
        public bool IsAskingQuestion { get { return isAskingQuestion; } set { SetProperty(ref isAskingQuestion, value); } }
        public bool SpeakersVisible { get { return speakersVisible; } set { SetProperty(ref speakersVisible, value); } }
        public string CollapseIcon { get { return collapseIcon; } set { SetProperty(ref collapseIcon, value); } }
        public int SpeakersHeight { get { return speakersHeight; } set { SetProperty(ref speakersHeight, value); } }
        public int ModeratorHeight { get { return moderatorHeight; } set { SetProperty(ref moderatorHeight, value); } }
        public bool UpperPanelVisible { get { return upperPanelVisible; } set { SetProperty(ref upperPanelVisible, value); } }
        public bool WarningPanelVisible { get { return warningPanelVisible; } set { SetProperty(ref warningPanelVisible, value); } }
        public List<AgendaSpeaker> SpeakersList { get { return speakersList; } set { SetProperty(ref speakersList, value); } }
        public List<AgendaSpeaker> ModeratorsList { get { return moderatorsList; } set { SetProperty(ref moderatorsList, value); } }
    }
}
