/*
 * Holds the favourites returned by FavoriteREST.GetFavouriteList, grouped into agenda items,
 * speakers, exhibitors and participants. A list is null where the JSON omits it, and setters
 * assign directly without SetProperty.
 */
using SOLVEVAN.Xamarin.Toolkit;
using System.Collections.Generic;
using Coffee.Models;

namespace FentaNia.Models
{
    public class FavouriteListModel : ViewModelBase
    {
        private List<AgendaItem> agendaItems;
        private List<Speaker> speakerItems;
        private List<Exhibitor> exhibitorItems;
        private List<UserInfo> participantItems;

        public List<AgendaItem> AgendaItems { get => agendaItems; set => agendaItems = value; }
        public List<Speaker> SpeakerItems { get => speakerItems; set => speakerItems = value; }
        public List<Exhibitor> ExhibitorItems { get => exhibitorItems; set => exhibitorItems = value; }
        public List<UserInfo> ParticipantItems { get => participantItems; set => participantItems = value; }
    }
}
