/*
 * Request body for adding or removing one favourite: who owns it, by PersonId or DeviceId, and
 * which item it points at. FavoriteREST fills one owner field and one target id and leaves the
 * rest at 0 or null. It then serializes the whole object to JSON, so the server receives every
 * field, unused ones included.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System.Net.Http;

namespace FentaNia.Models
{
    public class Favorite : ViewModelBase
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Set when the user has a nonzero participant id. Otherwise it stays 0 and DeviceId
        /// carries the owner instead.
        /// </summary>
        private int personId;
        public int PersonId
        {
            get { return personId; }
            set { personId = value; }
        }

        private string deviceId;
        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        private int speakerId;
        public int SpeakerId
        {
            get { return speakerId; }
            set { speakerId = value; }
        }

        /// <summary>
        /// Also carries event point ids, since FavoriteREST stores those here as well.
        /// </summary>
        private int agendaId;
        public int AgendaId
        {
            get { return agendaId; }
            set { agendaId = value; }
        }

        private int organizerId;
        public int OrganizerId
        {
            get { return organizerId; }
            set { organizerId = value; }
        }

        private int exhibitorId;
        public int ExhibitorId
        {
            get { return exhibitorId; }
            set { exhibitorId = value; }
        }

        private int sponsorId;
        public int SponsorId
        {
            get { return sponsorId; }
            set { sponsorId = value; }
        }

        private int partnerId;
        public int PartnerId
        {
            get { return partnerId; }
            set { partnerId = value; }
        }
        private int participantId;
        public int ParticipantId
        {
            get { return participantId; }
            set { participantId = value; }
        }
        private int abstractId;
        public int AbstractId
        {
            get { return abstractId; }
            set { abstractId = value; }
        }

}
}
