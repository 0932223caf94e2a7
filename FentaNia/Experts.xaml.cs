using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    /// <summary>
    /// The expert list; choosing an expert opens ExpertView (pushed by ExpertViewModel).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Experts : ContentPage
    {
        public Experts()
        {
            BindingContext = new ExpertViewModel { Navigation = Navigation };
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Clears the selection so the same expert can be chosen again after coming back.
            ExpertsListView.SelectedItem = null;
        }
    }
}
