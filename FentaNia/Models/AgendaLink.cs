/*
 * A bindable link entry for an agenda item. It holds an id, a logo address, a display name, a
 * target link and an order number, and every setter goes through SetProperty of the toolkit base
 * class. AgendaREST.LoadAgendaLinksAsync fills these from JSON.
 */
namespace FentaNia.Models
{
    public class AgendaLink : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        private string logoURL;
        private string name;
        private string httpLink;
        private int orderNumber;

        public int Id { get { return id; } set { SetProperty(ref id, value); } }
        public string LogoURL { get { return logoURL; } set { SetProperty(ref logoURL, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public string HttpLink { get { return httpLink; } set { SetProperty(ref httpLink, value); } }
        public int OrderNumber { get { return orderNumber; } set { SetProperty(ref orderNumber, value); } }
    }
}
