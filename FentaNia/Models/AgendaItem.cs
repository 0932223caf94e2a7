/*
 * A bindable model for one agenda point. Each settable property stores its value through the
 * toolkit's SetProperty, and the expression-bodied aliases read those same fields on every get.
 * Besides the server's data, it holds row state: favourite flags kept in step with each other,
 * question mode, speaker panel visibility, the collapse arrow name and panel heights. IsFavourite
 * is the one entry point that updates several properties at once.
 */
using System.Collections.Generic;
using FontAwesome;

namespace FentaNia.Models
{
    /// <summary>
    /// One point of the agenda as Agenda/GetAgendaItems sends it; colours are text for StringToColorConverter.
    /// The pages bind some fields under other names (TimeStart, Room, CategoryColor, TypeIcon, Favorite ...),
    /// which read the same values.
    /// </summary>
    public class AgendaItem : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        private string name;
        private string description;
        private string dateUTC;
        private string startHour;
        private string endHour;
        private string roomName;
        private string eventType;
        private string eventTypeIcon;
        private string eventColor;
        private string companyName;
        private string bgColor;
        private string textColor;
        private bool favorite;
        private bool isFavourite;
        /// <summary>
        /// Starts true to match isFavourite's default of false. Every set of IsFavourite keeps the
        /// two opposite afterwards.
        /// </summary>
        private bool isNotFavourite = true;
        private bool isAskingQuestion;
        private bool speakersVisible;
        /// <summary>
        /// Holds an icon name, not a glyph. The CollapseIcon getter looks it up by field name in
        /// FontAwesomeIcons, so "ArrowUp" reads as the ArrowUp constant's value. A name with no
        /// such constant makes GetField return null, and reading the property then throws.
        /// </summary>
        private string collapseIcon = "ArrowDown";
        private int speakersHeight;
        private int moderatorHeight;
        /// <summary>
        /// Starts as an empty list rather than null, so rows can bind and enumerate before the list
        /// is filled.
        /// </summary>
        private List<AgendaSpeaker> speakersList = new List<AgendaSpeaker>();
        /// <summary>
        /// Also starts empty, for the same reason as SpeakersList.
        /// </summary>
        private List<AgendaSpeaker> moderatorsList = new List<AgendaSpeaker>();

        public int Id { get { return id; } set { SetProperty(ref id, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public string Description { get { return description; } set { SetProperty(ref description, value); } }
        public string DateUTC { get { return dateUTC; } set { SetProperty(ref dateUTC, value); } }
        public string StartHour { get { return startHour; } set { SetProperty(ref startHour, value); } }
        public string EndHour { get { return endHour; } set { SetProperty(ref endHour, value); } }
        /// <summary>
        /// The aliases have no setter and no notification code of their own. A view bound to one
        /// sees a later change only if its source's notification reaches it.
        /// </summary>
        public string TimeStart => StartHour;
        public string TimeEnd => EndHour;
        /// <summary>
        /// "09:00" and "10:30" give "09:00 - 10:30". A null hour concatenates as empty, giving " -
        /// 10:30".
        /// </summary>
        public string TimeInfo => StartHour + " - " + EndHour;
        public string RoomName { get { return roomName; } set { SetProperty(ref roomName, value); } }
        public string Room => RoomName;
        public string EventType { get { return eventType; } set { SetProperty(ref eventType, value); } }
        public string CategoryName => EventType;
        public string TypeName => EventType;
        public string EventTypeIcon { get { return eventTypeIcon; } set { SetProperty(ref eventTypeIcon, value); } }
        public string CategoryIcon => EventTypeIcon;
        public string TypeIcon => EventTypeIcon;
        public string EventColor { get { return eventColor; } set { SetProperty(ref eventColor, value); } }
        public string CategoryColor => EventColor;
        public string TypeColor => EventColor;
        public string CompanyName { get { return companyName; } set { SetProperty(ref companyName, value); } }
        public string BgColor { get { return bgColor; } set { SetProperty(ref bgColor, value); } }
        public string TextColor { get { return textColor; } set { SetProperty(ref textColor, value); } }
        /// <summary>
        /// The private setter means only IsFavourite changes Favorite, so the two always hold the
        /// same value.
        /// </summary>
        public bool Favorite { get { return favorite; } private set { SetProperty(ref favorite, value); } }
        /// <summary>
        /// Setting it also sets Favorite to the same value and IsNotFavourite to the opposite, for the views that bind those.
        /// </summary>
        public bool IsFavourite { get { return isFavourite; } set { SetProperty(ref isFavourite, value); Favorite = value; IsNotFavourite = !value; } }
        /// <summary>
        /// The setter is public, but the next IsFavourite set overwrites it with the opposite
        /// value.
        /// </summary>
        public bool IsNotFavourite { get { return isNotFavourite; } set { SetProperty(ref isNotFavourite, value); } }
        public bool IsAskingQuestion { get { return isAskingQuestion; } set { SetProperty(ref isAskingQuestion, value); } }
        public bool SpeakersVisible { get { return speakersVisible; } set { SetProperty(ref speakersVisible, value); } }
        /// <summary>
        /// Set to a FontAwesomeIcons name ("ArrowDown", "ArrowUp"); read as its glyph.
        /// </summary>
        public string CollapseIcon { get { return (string)typeof(FontAwesomeIcons).GetField(collapseIcon).GetRawConstantValue(); } set { SetProperty(ref collapseIcon, value); } }
        /// <summary>
        /// SpeakersHeight and ModeratorHeight are plain numbers with no link to the lists. Filling
        /// SpeakersList or ModeratorsList does not change them.
        /// </summary>
        public int SpeakersHeight { get { return speakersHeight; } set { SetProperty(ref speakersHeight, value); } }
        public int ModeratorHeight { get { return moderatorHeight; } set { SetProperty(ref moderatorHeight, value); } }
        public List<AgendaSpeaker> SpeakersList { get { return speakersList; } set { SetProperty(ref speakersList, value); } }
        public List<AgendaSpeaker> ModeratorsList { get { return moderatorsList; } set { SetProperty(ref moderatorsList, value); } }
    }
}
