/*
 * A page that binds a new view model before loading its XAML and forwards search-bar submits and
 * clears to that view model's search commands.
 */
using System;
using FentaNia.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbstractList : ContentPage
    {
        private AbstractViewModel vm;

        public AbstractList()
        {
            vm = new AbstractViewModel();
            // Hands the view model this page's navigation object.
            vm.Navigation = this.Navigation;
            BindingContext = vm;

            InitializeComponent();
        }

        private void searchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            vm.SearchByName.Execute(searchBar.Text);
        }

        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only fully cleared text cancels the search; other edits leave results unchanged
            // until submitted.
            if (searchBar.Text == String.Empty)
            {
                vm.CancelSearchByName.Execute(String.Empty);
            }
        }
    }
}
