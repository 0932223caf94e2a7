/*
 * A bindable entry tying a speaker to an agenda item. It holds the speaker's role text, the talk
 * title and description, an order number, and start and end times kept as strings.
 */
namespace FentaNia.Models
{
    public class AgendaSpeaker : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private AgendaItem agendaItem;
        private Speaker speaker;
        private string speakerCategory;
        private string speachTitle;
        private string speachDescription;
        private int orderNo;
        private string startTime;
        private string endTime;

        public AgendaItem AgendaItem { get { return agendaItem; } set { SetProperty(ref agendaItem, value); } }
        public Speaker Speaker { get { return speaker; } set { SetProperty(ref speaker, value); } }
        /// <summary>
        /// AgendaREST.LoadAgendaItemsListAsync moves entries whose value is exactly "moderator"
        /// from an item's SpeakersList into its ModeratorsList. Any other value keeps the entry as
        /// a speaker.
        /// </summary>
        public string SpeakerCategory { get { return speakerCategory; } set { SetProperty(ref speakerCategory, value); } }
        public string SpeachTitle { get { return speachTitle; } set { SetProperty(ref speachTitle, value); } }
        public string SpeachDescription { get { return speachDescription; } set { SetProperty(ref speachDescription, value); } }
        public int OrderNo { get { return orderNo; } set { SetProperty(ref orderNo, value); } }
        /// <summary>
        /// The times are stored as received and are never parsed in this class.
        /// </summary>
        public string StartTime { get { return startTime; } set { SetProperty(ref startTime, value); } }
        public string EndTime { get { return endTime; } set { SetProperty(ref endTime, value); } }
    }
}
