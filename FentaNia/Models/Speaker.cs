/*
 * Represents a speaker as returned by the speaker endpoints, with profile text, a photo URL,
 * favorite and rating flags, and the agenda entries the speaker appears in. Stored properties go
 * through SetProperty, while FullName and SpeakerAgendaVisible are computed from other fields on
 * each read. SpeakerREST also reads Group to label the SpeakerGroup each speaker arrives in.
 */
using FentaNia.Services;
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;


namespace FentaNia.Models
{
    #region Speaker

    public class Speaker : ViewModelBase
    {
        int id;
        string group;
        string firstName;
        string lastName;
        string company;
        string position;
        string biography;
        string speakerCategory;
        string photoUrl;
        bool isFavorite;
        /// <summary>
        /// A flag, not a score; rating scores live on the separate Rating model.
        /// </summary>
        bool rating;
        List<AgendaSpeaker> agendaItemsList;

        public int Id {
            get { return id; }
            set { SetProperty<int>(ref id, value); }
        }

        public string Group {
            get { return group; }
            set { SetProperty<string>(ref group, value); }
        }

        public string FirstName {
            get { return firstName; }
            set { SetProperty<string>(ref firstName, value); }
        }

        public string LastName {
            get { return lastName; }
            set { SetProperty<string>(ref lastName, value); }
        }

        /// <summary>
        /// Joins the raw fields with one space, so a null first name and last name "Lee" give "
        /// Lee"; it has no setter and is rebuilt on every read.
        /// </summary>
        public string FullName {
            get { return firstName + " " + lastName; }
        }

        public string Company {
            get { return company; }
            set { SetProperty<string>(ref company, value); }
        }

        public string Position {
            get { return position; }
            set { SetProperty<string>(ref position, value); }
        }

        public string Biography {
            get { return biography; }
            set { SetProperty<string>(ref biography, value); }
        }

        public string SpeakerCategory {
            get { return speakerCategory; }
            set { SetProperty<string>(ref speakerCategory, value); }
        }

        public string PhotoUrl {
            get { return photoUrl; }
            set { SetProperty<string>(ref photoUrl, value); }
        }

        public bool IsFavorite {
            get { return isFavorite; }
            set { SetProperty<bool>(ref isFavorite, value); }
        }

        public bool Rating {
            get { return rating; }
            set { SetProperty<bool>(ref rating, value); }
        }

        public List<AgendaSpeaker> AgendaItemsList {
            get { return agendaItemsList; }
            set { SetProperty<List<AgendaSpeaker>>(ref agendaItemsList, value); }
        }

        /// <summary>
        /// True only when AgendaItemsList is non-null and has at least one entry; null and empty
        /// both give false.
        /// </summary>
        public bool SpeakerAgendaVisible {
            get {
                if (AgendaItemsList != null && AgendaItemsList.Count > 0)
                    return true;
                else
                    return false;
            }
        }
    }

    #endregion
}
