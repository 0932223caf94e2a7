/*
 * Shows a popup page whose bindings resolve against a rating view model built from the save and
 * cancel commands the caller supplies.
 */
using System.Windows.Input;
using FentaNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRatingPopup : PopupPage
    {
        public RatingViewModel ratingVM;

        public AddRatingPopup(ICommand saveCommand, ICommand cancelCommand)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the loaded XAML elements bind to this view model.
            BindingContext = new RatingViewModel(saveCommand, cancelCommand);
        }
    }
}
