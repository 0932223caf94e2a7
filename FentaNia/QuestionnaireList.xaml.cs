/*
 * Shows a list of questionnaires and opens a form for the tapped one, unless it is completed or
 * blocked, in which case an alert explains why. Selection is cleared whenever the page reappears,
 * so the same row can be tapped again.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireList : ContentPage
    {
        public QuestionnaireList()
        {
            NavigationPage.SetBackButtonTitle(this, "Back");
            InitializeComponent();
        }

        void QuestionnaireListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection in OnAppearing raises this event with a null item, so that
            // case is ignored.
            if (e.SelectedItem != null)
            {
                Questionnaire item = (Questionnaire)e.SelectedItem;
                int questionnaireID = item.QuestionnaireId;
                string questionnaireName = item.Name;

                if (item.IsCompleted == true || item.IsBlockedVisible == true)
                {
                    AlertConfig alert = new AlertConfig();
                    // When both flags are set, the completed message wins.
                    if (item.IsCompleted == true)
                    {
                        alert.Message = AppLang.ANKIETA_WYPELNIONA;
                    }
                    else if (item.IsBlockedVisible == true)
                    {
                        alert.Message = AppLang.ANKIETA_ZABLOKOWANA;
                    }

                    alert.OkText = "OK";
                    UserDialogs.Instance.Alert(alert);
                    return;
                }

                // The push is not awaited, so the handler returns before navigation finishes.
                Navigation.PushAsync(new QuestionnaireForm(questionnaireID, questionnaireName));
            }
        }

        protected override void OnAppearing()
        {
            // A row that stays selected raises no ItemSelected when tapped again.
            QuestionnaireListView.SelectedItem = null;
        }
    }
}
