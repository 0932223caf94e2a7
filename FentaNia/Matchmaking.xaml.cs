using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    /// <summary>
    /// My B2B meetings grouped by status, with accept and reject for invitations to me.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Matchmaking : ContentPage
    {
        public Matchmaking()
        {
            BindingContext = new MatchmakingViewModel { Navigation = Navigation };
            InitializeComponent();
        }
    }
}
