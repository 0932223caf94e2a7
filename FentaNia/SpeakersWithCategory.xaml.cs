/*
 * Code-behind for a speakers page that creates its view model, gives it the page's navigation and
 * binds to it, then passes search-bar events to the view model's search commands.
 */
using FentaNia.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeakersWithCategory : ContentPage
    {
        SpeakerWithCategoryViewModel vm;
        public SpeakersWithCategory()
        {
            vm = new SpeakerWithCategoryViewModel();
            vm.Navigation = this.Navigation;
            BindingContext = vm;

            // When no menu item is current, the title falls back to a localized resource string.
            if (App.CurrentMenuItem != null)
            {
                Title = App.CurrentMenuItem.Name;
            }
            else
            {
                Title = Resx.AppLang.PRELEGENCI;
            }

            InitializeComponent();
        }

        private void searchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            vm.SearchByName.Execute(searchBar.Text);
        }

        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only clearing the text cancels the search, so typing alone does not filter and
            // searching waits for the search button.
            if (searchBar.Text == string.Empty)
            {
                vm.CancelSearchByName.Execute(string.Empty);
            }
        }

        protected override void OnAppearing()
        {
            // Clearing the selection on each appearance lets the same speaker be selected again
            // after returning to this page.
            SpeakersListView.SelectedItem = null;
        }
    }
}
