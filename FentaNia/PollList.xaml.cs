/*
 * Shows a list of questionnaires and reacts to a tap on one. A completed or blocked questionnaire
 * gets an alert instead of opening. Any other questionnaire opens a PollForm with its id and name.
 * Each time the page reappears, the list selection is cleared so the same row can be chosen again.
 */
using FentaNia.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.ViewModels;
using Acr.UserDialogs;
using FentaNia.Services;
using FentaNia.Resx;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollList : ContentPage
    {
        public PollList()
        {
            NavigationPage.SetBackButtonTitle(this, "Back");
            InitializeComponent();
        }

        private void PollListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection in OnAppearing fires this event again with a null item, which
            // is ignored here.
            if (e.SelectedItem != null)
            {
                var selectedQuestionnaire = (Questionnaire)e.SelectedItem;
                var questionnaireId = selectedQuestionnaire.QuestionnaireId;

                if (selectedQuestionnaire.IsCompleted || selectedQuestionnaire.IsBlockedVisible)
                {
                    var dialogConfig = new AlertConfig();

                    // A questionnaire that is both completed and blocked shows only the completed
                    // message.
                    if (selectedQuestionnaire.IsCompleted)
                    {
                        dialogConfig.Message = AppLang.SONDA_WYPELNIONA;
                    }
                    else if (selectedQuestionnaire.IsBlockedVisible)
                    {
                        dialogConfig.Message = AppLang.SONDA_ZABLOKOWANA;
                    }

                    dialogConfig.OkText = "OK";
                    UserDialogs.Instance.Alert(dialogConfig);
                }
                else
                {
                    Navigation.PushAsync(new PollForm(questionnaireId, selectedQuestionnaire.Name));
                }
            }
        }

        protected override void OnAppearing()
        {
            // ItemSelected fires only when the selection changes, so clearing it lets the user
            // reopen the same questionnaire after coming back.
            PollListView.SelectedItem = null;
        }
    }
}
