/*
 * Serves the agenda-question screens in two modes. Without arguments it loads the agenda items
 * that accept questions; with an agenda item id it loads that item's questions and wires the add,
 * cancel and save commands. Adding a question opens a popup that is bound to this instance and
 * edits NewQuestion. Saving asks for confirmation, posts through AgendaQuestionREST and reloads
 * the list, and choosing an existing question offers to add the same question again. Every load
 * replaces a bound collection from a fire-and-forget call and swallows errors.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class QuestionAgendaViewModel : ViewModelBase
    {
        public ObservableCollection<AgendaItem> agendaList = new ObservableCollection<AgendaItem>();
        public AgendaDay day1;
        public AgendaDay day2;
        public AgendaDay day3;
        public AgendaDay day4;
        public AgendaDay day5;
        /// <summary>
        /// The agenda item this instance works on. It is set only by the id constructor and is read
        /// by every question request, including those made in dialog callbacks.
        /// </summary>
        private int AgentaItemId;
        public ObservableCollection<AgendaQuestion> questionList = new ObservableCollection<AgendaQuestion>();


        public ICommand addQuestionCommand;
        public ICommand AddQuestionCommand
        {
            get
            {
                return addQuestionCommand;
            }

            set
            {
                SetProperty(ref addQuestionCommand, value);
            }
        }
        public ICommand cancelQuestionCommand;
        public ICommand CancelQuestionCommand
        {
            get
            {
                return cancelQuestionCommand;
            }

            set
            {
                SetProperty(ref cancelQuestionCommand, value);
            }
        }
        public ICommand saveQuestionCommand;
        public ICommand SaveQuestionCommand
        {
            get
            {
                return saveQuestionCommand;
            }

            set
            {
                SetProperty(ref saveQuestionCommand, value);
            }
        }

        /// <summary>
        /// Replaced with a blank AgendaQuestion each time the add popup opens; the popup edits it
        /// through binding, and SaveNewQuestion sends it.
        /// </summary>
        public AgendaQuestion newQuestion;

        /// <summary>
        /// Set when the user picks a question from the list; the setter turns that pick into the
        /// same-question prompt.
        /// </summary>
        public AgendaQuestion questionToPopulate;

        public QuestionAgendaViewModel()
        {
            LoadAgendaList();
        }

        public QuestionAgendaViewModel(int AgentaItemId)
        {
            this.AgentaItemId = AgentaItemId;
            LoadAgendaQuestionList(this.AgentaItemId);
            // The commands exist only in this mode; the list-mode constructor leaves them null.
            AddQuestionCommand = new Command(() => AddQuestion());
            CancelQuestionCommand = new Command(() => CancelNewQuestion());
            SaveQuestionCommand = new Command(() => SaveNewQuestion());
        }

        private async void LoadAgendaList()
        {
            try
            {
                AgendaREST agendaRest = new AgendaREST();
                AgendaList = await agendaRest.LoadQuestionAgendaItemsListAsync();
            }
            catch (Exception) { }
        }


        public AgendaDay Day1
        {
            get
            {
                return day1;
            }

            set
            {
                SetProperty(ref day1, value);
            }
        }

        public AgendaDay Day2
        {
            get
            {
                return day2;
            }

            set
            {
                SetProperty(ref day2, value);
            }
        }

        public AgendaDay Day3
        {
            get
            {
                return day3;
            }

            set
            {
                SetProperty(ref day3, value);
            }
        }

        public AgendaDay Day4
        {
            get
            {
                return day4;
            }

            set
            {
                SetProperty(ref day4, value);
            }
        }

        public AgendaDay Day5
        {
            get
            {
                return day5;
            }

            set
            {
                SetProperty(ref day5, value);
            }
        }

        /// <summary>
        /// Requests the questions for the AgentaItemId field and replaces QuestionList; a failure
        /// keeps the old list.
        /// </summary>
        private async void LoadAgendaQuestionList(int AgendaItemId)
        {
            try
            {
                AgendaQuestionREST agendaQuestionRest = new AgendaQuestionREST();
                QuestionList = await agendaQuestionRest.LoadAgendaQuestionListAsync(AgentaItemId);
            }
            catch (Exception) { }
        }

        public ObservableCollection<AgendaItem> AgendaList
        {
            get
            {
                return agendaList;
            }

            set
            {
                SetProperty(ref agendaList, value);
            }
        }

        public ObservableCollection<AgendaQuestion> QuestionList
        {
            get
            {
                return questionList;
            }

            set
            {
                SetProperty(ref questionList, value);
            }
        }

        public AgendaQuestion NewQuestion
        {
            get
            {
                return newQuestion;
            }

            set
            {
                SetProperty(ref newQuestion, value);
            }
        }

        public AgendaQuestion QuestionToPopulate
        {
            get
            {
                return questionToPopulate;
            }

            set
            {
                SetProperty(ref questionToPopulate, value);
                // Assigning null, for example to clear the list selection, shows no prompt.
                if (questionToPopulate != null)
                {
                    ConfirmConfig confirmConfig = new ConfirmConfig();

                    confirmConfig.Message = AppLang.DODAC_TAKIE_SAMO_PYTANIE;
                    confirmConfig.OkText = AppLang.TAK;
                    confirmConfig.CancelText = AppLang.NIE;

                    confirmConfig.OnAction = async (result) =>
                    {
                        if (result)
                        {
                            AgendaQuestionREST agendaQuestionRest = new AgendaQuestionREST();
                            // The reload runs after the populate call returns, so the list shows
                            // the updated state; a vote that was not recorded is reported.
                            if (!await agendaQuestionRest.PopulateQuestion(AgentaItemId, questionToPopulate))
                            {
                                AlertConfig alertConfig = new AlertConfig();
                                alertConfig.Message = "Błąd połączenia. Spróbuj ponownie.";
                                UserDialogs.Instance.Alert(alertConfig);
                            }

                            // Not awaited, so the list refreshes in the background, and it does so
                            // even after a failed populate.
                            LoadAgendaQuestionList(AgentaItemId);
                        }
                    };

                    UserDialogs.Instance.Confirm(confirmConfig);
                }
            }
        }





        public void AddQuestion()
        {
            //Nawigacja->podstrona pusta
            AddQuestionPopup addQuestionPage = new AddQuestionPopup();
            // The popup binds to this instance, so its fields and buttons reach NewQuestion and
            // the Save and Cancel commands.
            addQuestionPage.BindingContext = this;
            // Not awaited. NewQuestion is replaced right after, and its change notification
            // updates the popup's bindings.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(addQuestionPage);
            NewQuestion = new AgendaQuestion();
        }

        public void CancelNewQuestion()
        {
            // Closes the top popup without touching NewQuestion; the next AddQuestion replaces it
            // anyway.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        public void SaveNewQuestion()
        {
            ConfirmConfig confirmConfig = new ConfirmConfig();

            confirmConfig.Message = AppLang.DODAC_PYTANIE;
            confirmConfig.OkText = AppLang.TAK;
            confirmConfig.CancelText = AppLang.NIE;

            // Runs once the user answers the confirm. Confirm returns immediately, so
            // SaveNewQuestion itself does not wait.
            confirmConfig.OnAction = async (result) =>
            {
                if (result)
                {
                    AgendaQuestionREST agendaQuestionRest = new AgendaQuestionREST();
                    // On failure the popup stays open with the question and the list is not
                    // reloaded.
                    if (!await agendaQuestionRest.SaveNewQuestion(AgentaItemId, NewQuestion))
                    {
                        AlertConfig alertConfig = new AlertConfig();
                        alertConfig.Message = "Błąd połączenia. Spróbuj ponownie.";
                        UserDialogs.Instance.Alert(alertConfig);
                        return;
                    }

                    // Awaited so that the popup is closed before the list reload starts.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                    LoadAgendaQuestionList(AgentaItemId);
                }
            };
            UserDialogs.Instance.Confirm(confirmConfig);
        }

        public void AddPopularity(AgendaQuestion SelectedQuestion)
        {

        }
    }
}
