/*
 * Holds one rating sent to the server: a value, an optional comment, who gave it and what it is
 * about. RatingREST fills PersonId or DeviceId, not both, and one target id such as SpeakerId or
 * AgendaId, leaving the other ids at 0, then serializes the whole object to JSON.
 */
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System.Net.Http;


namespace FentaNia.Models
{
    #region Rating

    public class Rating : ViewModelBase
    {
        /// <summary>
        /// Setters in this class assign their fields directly, bypassing SetProperty of
        /// ViewModelBase.
        /// </summary>
        int id;
        int personId;
        string deviceId;
        int speakerId;
        int agendaId;
        int organizerId;
        int exhibitorId;
        int sponsorId;
        int partnerId;
        /// <summary>
        /// The score passed in by the caller; no range is checked here.
        /// </summary>
        int ratingValue;
        string comment;

        public int Id {
            get { return id; }
            set { id = value; }
        }

        public int PersonId
        {
            get { return personId; }
            set { personId = value; }
        }

        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        public int SpeakerId {
            get { return speakerId; }
            set { speakerId = value; }
        }

        public int AgendaId {
            get { return agendaId; }
            set { agendaId = value; }
        }

        public int OrganizerId {
            get { return organizerId; }
            set { organizerId = value; }
        }

        public int ExhibitorId {
            get { return exhibitorId; }
            set { exhibitorId = value; }
        }

        public int SponsorId {
            get { return sponsorId; }
            set { sponsorId = value; }
        }

        public int PartnerId {
            get { return partnerId; }
            set { partnerId = value; }
        }

        public int RatingValue {
            get { return ratingValue; }
            set { ratingValue = value; }
        }

        public string Comment {
            get { return comment; }
            set { comment = value; }
        }
    }

    #endregion
}
