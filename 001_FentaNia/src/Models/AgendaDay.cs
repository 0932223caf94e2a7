using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    /// <summary>
    /// One day of the agenda as Agenda/GetAgendaItems sends it.
    /// </summary>
    public class AgendaDay : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private string dateUTC;
        private ObservableCollection<AgendaItem> agendaItems = new ObservableCollection<AgendaItem>();

        public string DateUTC { get { return dateUTC; } set { SetProperty(ref dateUTC, value); } }
        public ObservableCollection<AgendaItem> AgendaItems { get { return agendaItems; } set { SetProperty(ref agendaItems, value); } }
    }
}
