/*
 * Entry page that loads its XAML layout and offers two buttons, one pushing a new login page and
 * one a new register page onto the navigation stack.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginRegisterPage : ContentPage
    {
        public LoginRegisterPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The push is not awaited, so this handler returns before the navigation finishes; the
        /// register handler below does the same.
        /// </summary>
        private void ButtonLogin_ClickedAsync(object sender, EventArgs e)
        {
            Navigation.PushAsync(new LoginPage());
        }

        private void ButtonRegister_ClickedAsync(object sender, EventArgs e)
        {
            Navigation.PushAsync(new RegisterPage());
        }
    }
}
