/*
 * Handles taps on the three lists of a tabbed page: polls, questionnaires and agenda items. A poll
 * or questionnaire that is completed or blocked only raises an alert, while any other selection,
 * like every agenda item, pushes a page built from the tapped item's id. OnAppearing clears all
 * three selections, so a tap made after coming back to this page is reported again.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Interactions : TabbedPage
    {
        public Interactions()
        {
            InitializeComponent();
        }

        private void PollListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection in OnAppearing raises this event again with a null item, and
            // this guard ignores that call.
            if (e.SelectedItem != null)
            {
                // The cast assumes the poll list is bound to Questionnaire objects and throws on
                // any other item type.
                Questionnaire questionnaire = ((Questionnaire)e.SelectedItem);
                var questionnaireId = questionnaire.QuestionnaireId;

                if (questionnaire.IsCompleted || questionnaire.IsBlockedVisible)
                {
                    AlertConfig alertConfig = new AlertConfig();

                    // Completed is tested first, so an item that is both completed and blocked
                    // shows only the completed message.
                    if (questionnaire.IsCompleted)
                    {
                        alertConfig.Message = AppLang.SONDA_WYPELNIONA;
                    }
                    else if (questionnaire.IsBlockedVisible)
                    {
                        alertConfig.Message = AppLang.SONDA_ZABLOKOWANA;
                    }

                    alertConfig.OkText = "OK";
                    UserDialogs.Instance.Alert(alertConfig);
                }
                else
                {
                    // Only an item that is neither completed nor blocked reaches the form, which
                    // receives its id and name.
                    Navigation.PushAsync(new PollForm(questionnaireId, questionnaire.Name));
                }
            }
        }

        private void QuestionnaireListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                Questionnaire questionnaire = ((Questionnaire)e.SelectedItem);
                var questionnaireId = questionnaire.QuestionnaireId;

                // The same completed-first order as in the poll handler decides which message is
                // shown.
                if (questionnaire.IsCompleted || questionnaire.IsBlockedVisible)
                {
                    AlertConfig alertConfig = new AlertConfig();

                    if (questionnaire.IsCompleted)
                    {
                        alertConfig.Message = AppLang.ANKIETA_WYPELNIONA;
                    }
                    else if (questionnaire.IsBlockedVisible)
                    {
                        alertConfig.Message = AppLang.ANKIETA_ZABLOKOWANA;
                    }

                    alertConfig.OkText = "OK";
                    UserDialogs.Instance.Alert(alertConfig);
                }
                else
                {
                    Navigation.PushAsync(new QuestionnaireForm(questionnaireId, questionnaire.Name));
                }
            }
        }

        private void AgendaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                var agendaId = ((AgendaItem)e.SelectedItem).Id;
                // Agenda items are never blocked, so every non-null selection opens its question
                // list.
                Navigation.PushAsync(new QuestionList(agendaId));
            }
        }

        protected override void OnAppearing()
        {
            //Zerowanie wartości
            PollListView.SelectedItem = null;
            // ItemSelected fires only when the selection changes, so without this reset the item
            // tapped before leaving could not be opened again.
            QuestionnaireListView.SelectedItem = null;
            AgendaListView.SelectedItem = null;
        }
    }
}
