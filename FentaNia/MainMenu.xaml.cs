/*
 * Hosts a master-detail shell whose detail pane shows a page built by reflection from a class name
 * in the FentaNia namespace, given at construction or taken from the tapped menu item. The log-out
 * entry instead clears the user and swaps the whole app to the login page.
 */
using System;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : MasterDetailPage
    {
        public MainMenu()
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;


        }

        public MainMenu(string DetailPage)
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;

            // The name must match a FentaNia class with a parameterless constructor, e.g. "Home"
            // resolves "FentaNia.Home"; an unknown name makes GetType return null and
            // CreateInstance throw.
            var page = (Page)Activator.CreateInstance(Type.GetType("FentaNia."+DetailPage));


            Detail = new Plugin.Iconize.IconNavigationPage(page);


           
        }
        

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            var item = e.SelectedItem as Coffee.Models.MenuItem;
            // Clearing the selection at the end re-raises this event with a null item, which
            // returns here.
            if (item == null)
                return;

            if (item.ClassName == "LogOut")
            {
                App.userinfo = null;
                Application.Current.MainPage = new LoginPage();
                App.CurrentMenuItem = null;
            }
            else
            {
                App.CurrentMenuItem = item;
                var page = (Page)Activator.CreateInstance(Type.GetType("FentaNia." + item.ClassName));
                Detail = new Plugin.Iconize.IconNavigationPage(page);
                IsPresented = false;
                App.CurrentPage = page;
            }

            // Resetting lets the same entry be tapped again later.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
