/*
 * Drives both the poll list and a single poll form. The parameterless constructor fetches
 * questionnaires of type "Poll". The second constructor stores the questionnaire id, the
 * navigation and the cancel/save commands, and the caller loads the questions by awaiting
 * LoadPollQuestions. SaveQuestionnaire flattens every question's answer into one delimited string,
 * sends it through QuestionnaireREST and pops the page only after the server accepts it.
 * Cancelling also pops the page, after a confirmation.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class PollViewModel : ViewModelBase
    {
        protected INavigation Navigation { get; set; }
        /// <summary>
        /// Set only by the form constructor; in list mode it stays 0.
        /// </summary>
        private int QuestionnaireId;
        public ObservableCollection<Questionnaire> pollList = new ObservableCollection<Questionnaire>();
        public List<QuestionnaireQuestion> pollQuestions = new List<QuestionnaireQuestion>();

        public ICommand CancelCommand;
        public ICommand SaveCommand;

        public PollViewModel()
        {
            LoadPollList();
        }

        /// <summary>
        /// Form mode: the questions are not loaded here, so the page must await LoadPollQuestions
        /// before Save has anything to send.
        /// </summary>
        public PollViewModel(int QuestionnaireId, INavigation navigation)
        {
            this.QuestionnaireId = QuestionnaireId;
            Navigation = navigation;
            CancelCommand = new Command(() => CancelQuestionnaire());
            SaveCommand = new Command(() => SaveQuestionnaire());
        }

        /// <summary>
        /// Returns a Task, unlike the list loader, so a page can await the questions before showing
        /// them; a failure leaves PollQuestions unchanged.
        /// </summary>
        public async Task LoadPollQuestions()
        {
            try
            {
                QuestionnaireREST questionnaireRest = new QuestionnaireREST();
                PollQuestions = await questionnaireRest.LoadQuestionnaireQuestionsAsync(QuestionnaireId);
            }
            catch (Exception) { }
        }

        private async void LoadPollList()
        {
            try
            {
                QuestionnaireREST questionnaireRest = new QuestionnaireREST();
                PollList = await questionnaireRest.LoadQuestionnaireListAsync("Poll");
            }
            catch (Exception) { }
        }

        public ObservableCollection<Questionnaire> PollList
        {
            get
            {
                return pollList;
            }

            set
            {
                SetProperty(ref pollList, value);
            }
        }

        public List<QuestionnaireQuestion> PollQuestions
        {
            get
            {
                return pollQuestions;
            }

            set
            {
                SetProperty(ref pollQuestions, value);
            }
        }

        public void CancelQuestionnaire()
        {
            ConfirmConfig confirmConfig = new ConfirmConfig();

            confirmConfig.Message = AppLang.CZY_ANULOWAC_SONDE;
            confirmConfig.OkText = AppLang.TAK;
            confirmConfig.CancelText = AppLang.NIE;

            confirmConfig.OnAction = (result) =>
            {
                if (result)
                {
                    // The pop is not awaited, so the dialog callback ends as soon as navigation
                    // starts.
                    Navigation.PopAsync();
                }
            };


            UserDialogs.Instance.Confirm(confirmConfig);
        }

        public async void SaveQuestionnaire()
        {
            List<string> answerList = new List<string>();
            foreach (var item in PollQuestions)
            {
                // Each answer starts with the question id and the <::> separator; a question of
                // any other type stops here, giving for example "8<::>".
                var savedAnswer = item.Id.ToString() + "<::>";
                if (item.QuestionType == "text" || item.QuestionType == "textarea")
                {
                    // A null text answer concatenates as an empty string.
                    savedAnswer += item.Answer;
                }
                else if (item.QuestionType == "radio")
                {
                    // Appends the Id of the answer at index SelectedItem; an index outside the
                    // list, such as -1 when nothing is picked, appends nothing. The select branch
                    // below works the same way.
                    for (int i = 0; i < item.Answers.Count; i++)
                        if (i == item.SelectedItem)
                        {
                            savedAnswer += item.Answers[i].Id.ToString();
                            break;
                        }

                }
                else if (item.QuestionType == "select")
                {
                    for (int i = 0; i < item.Answers.Count; i++)
                        if (i == item.SelectedItem)
                        {
                            savedAnswer += item.Answers[i].Id.ToString();
                            break;
                        }
                }
                else if (item.QuestionType == "checkbox")
                {
                    // Every ticked answer id is collected and joined with <||>; if none is ticked,
                    // the value is empty.
                    List<string> answers = new List<string>();
                    for (int i = 0; i < item.Answers.Count; i++)
                    {
                        if (item.Answers[i].Selected)
                        {
                            answers.Add(item.Answers[i].Id.ToString());
                        }
                    }

                    savedAnswer += String.Join("<||>", answers);
                }

                answerList.Add(savedAnswer);
            }

            // Worked example: question 3 (text "ok") and question 5 (checkbox with answers 10 and
            // 12 ticked) give "3<::>ok<&>5<::>10<||>12".
            string pollResult = String.Join("<&>", answerList);

            QuestionnaireREST questionnaireRest = new QuestionnaireREST();
            // The confirmation appears only once the server has taken the answers; on failure the
            // form stays open with them.
            if (!await questionnaireRest.SaveQuestionnaireResult(QuestionnaireId, pollResult))
            {
                UserDialogs.Instance.Alert(new AlertConfig() { Message = "Błąd połączenia. Spróbuj ponownie." });
                return;
            }

            AlertConfig alertConfig = new AlertConfig();
            alertConfig.Message = AppLang.SONDA_ZAPISANA;
            alertConfig.OkText = "OK";
            // The page is popped only when the user dismisses the success alert.
            alertConfig.OnAction = () =>
            {
                Navigation.PopAsync();
            };
            UserDialogs.Instance.Alert(alertConfig);
        }

    }
}
