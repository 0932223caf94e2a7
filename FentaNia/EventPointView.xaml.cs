using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventPointView : ContentPage
    {
        /// <summary>
        /// Sets no BindingContext; the SelectedEvent and AddAbstractToFavoriteCommand bindings need one
        /// assigned.
        /// </summary>
        public EventPointView()
        {
            InitializeComponent();
        }
    }
}
