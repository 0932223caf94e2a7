/*
 * Wraps a participant view model in a page: the view model shares this page's Navigation, search
 * bar events run its commands, and the list's selection is cleared each time the page reappears.
 */
using System;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantList : ContentPage
    {
        ParticipantViewModel vm;

        public ParticipantList()
        {
            NavigationPage.SetBackButtonTitle(this, "Back");
            vm = new ParticipantViewModel
            {
                Navigation = this.Navigation
            };
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against vm as soon as they are created.
            BindingContext = vm;

            InitializeComponent();
        }

        private void searchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            vm.SearchByName.Execute(searchBar.Text);
        }

        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a fully cleared box cancels the search; other edits wait for the search button.
            if (searchBar.Text == string.Empty)
            {
                vm.CancelSearchByName.Execute(string.Empty);
            }
        }

        protected override void OnAppearing()
        {
            // Cancel highlighting of closed selected item
            ParticipantListView.SelectedItem = null;
        }
    }
}
