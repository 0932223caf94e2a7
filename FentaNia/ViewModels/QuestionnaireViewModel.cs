/*
 * Drives a questionnaire screen. The parameterless constructor fetches the list of questionnaires.
 * The other constructor stores a questionnaire id and the navigation, and wires the cancel and
 * save commands. The caller awaits LoadQuestionnaireQuestions to fetch the questions before the
 * form is filled in. SaveQuestionnaire then encodes every question's answer into one delimited
 * string and posts it for the stored id. Dialogs come from UserDialogs and pages are closed
 * through the stored INavigation, so saving and cancelling need the second constructor.
 */
using ISP.Xamarin.Toolkit;
using FentaNia.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

using Acr.UserDialogs;


namespace FentaNia.ViewModels
{
    class QuestionnaireViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed both to the question loader and to the result upload; it stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        private int QuestionnaireId;

        protected INavigation Navigation { get; set; }

        public ICommand CancelCommand;
        public ICommand SaveCommand;

        public ObservableCollection<Questionnaire> questionnaireList = new ObservableCollection<Questionnaire>();

        public List<QuestionnaireQuestion> questionnaireQuestions = new List<QuestionnaireQuestion>();


        /// <summary>
        /// Starts the list fetch without waiting, and QuestionnaireList is replaced when it
        /// finishes; no commands or navigation are set on this path.
        /// </summary>
        public QuestionnaireViewModel()
        {
            LoadQuestionnaireList();
        }

        /// <summary>
        /// Does not fetch questions; QuestionnaireQuestions stays empty until
        /// LoadQuestionnaireQuestions is awaited.
        /// </summary>
        public QuestionnaireViewModel(int QuestionnaireId, INavigation navigation)
        {
            this.QuestionnaireId = QuestionnaireId;
            this.Navigation = navigation;

            CancelCommand = new Command(() => CancelQuestionnaire());
            SaveCommand = new Command(() => SaveQuestionnaire());
        }

        public async System.Threading.Tasks.Task LoadQuestionnaireQuestions()
        {
            try
            {
                // Any exception is swallowed here, so QuestionnaireQuestions keeps its previous
                // list, which is empty at first.
                QuestionnaireQuestions = await new QuestionnaireREST().LoadQuestionnaireQuestionsAsync(QuestionnaireId);
            }
            catch (Exception ex)
            {
            }
        }

        private async void LoadQuestionnaireList()
        {
            try
            {
                // Assigning through the property raises change notification, so a bound list
                // refreshes when the fetch finishes.
                QuestionnaireList = await new QuestionnaireREST().LoadQuestionnaireListAsync("Questionnaire");
            }
            catch (Exception ex)
            {
            }
        }




        public ObservableCollection<Questionnaire> QuestionnaireList
        {
            get { return this.questionnaireList; }
            set { SetProperty(ref this.questionnaireList, value); }
        }

        public List<QuestionnaireQuestion> QuestionnaireQuestions
        {
            get { return this.questionnaireQuestions; }
            set { SetProperty(ref this.questionnaireQuestions, value); }
        }

        public void CancelQuestionnaire()
        {
            // On yes the current page is popped; on no the dialog just closes and the form stays
            // as filled.
            ConfirmConfig confirmConfig = new ConfirmConfig();
            confirmConfig.Message = Resx.AppLang.CZY_ANULOWAC_ANKIETE;
            confirmConfig.OkText = Resx.AppLang.TAK;
            confirmConfig.CancelText = Resx.AppLang.NIE;
            confirmConfig.OnAction = (result) =>
            {
                if (result)
                {
                    Navigation.PopAsync();
                    return;
                }


            };
            UserDialogs.Instance.Confirm(confirmConfig);
        }

        public async void SaveQuestionnaire()
        {
            List<string> answersList = new List<string>();

            // Each question yields "id<::>value". For example, text question 5 answered abc gives
            // 5<::>abc, and a type not matched below gives just 5<::>.
            foreach (QuestionnaireQuestion question in QuestionnaireQuestions)
            {
                string answer = question.Id.ToString() + "<::>";

                if ((question.QuestionType == "text") || (question.QuestionType == "textarea"))
                {
                    answer += question.Answer;
                }
                else if (question.QuestionType == "radio")
                {
                    // Appends the id of the answer at index SelectedItem; if SelectedItem is
                    // outside 0..Count-1, for example -1, nothing is appended.
                    for (int i = 0; i < question.Answers.Count; i++)
                    {
                        if (i == question.SelectedItem)
                        {
                            answer += question.Answers[i].Id.ToString();
                            break;
                        }
                    }
                }
                else if (question.QuestionType == "select")
                {
                    for (int i = 0; i < question.Answers.Count; i++)
                    {
                        if (i == question.SelectedItem)
                        {
                            answer += question.Answers[i].Id.ToString();
                            break;
                        }
                    }
                }
                else if (question.QuestionType == "checkbox")
                {
                    // Ids of ticked answers are joined with <||>, so question 7 with answers 3 and
                    // 9 ticked gives 7<::>3<||>9, and none ticked gives 7<::>.
                    List<string> answers = new List<string>();

                    for (int i = 0; i < question.Answers.Count; i++)
                    {
                        if (question.Answers[i].Selected == true)
                        {
                            answers.Add(question.Answers[i].Id.ToString());
                        }
                    }

                    answer += string.Join("<||>", answers);
                }
                answersList.Add(answer);
            }

            // Questions are separated by <&>, so the two examples above combine into
            // 5<::>abc<&>7<::>3<||>9.
            string questionnaireResult = string.Join("<&>", answersList);

            QuestionnaireREST questionnaireRest = new QuestionnaireREST();
            // On failure the form stays open with the answers.
            if (!await questionnaireRest.SaveQuestionnaireResult(this.QuestionnaireId, questionnaireResult))
            {
                UserDialogs.Instance.Alert(new AlertConfig() { Message = "Błąd połączenia. Spróbuj ponownie." });
                return;
            }

            // The page is popped only after the user dismisses the success alert.
            AlertConfig alertConfig = new AlertConfig();
            alertConfig.Message = Resx.AppLang.WYNIKI_ZAPISANE;
            alertConfig.OkText = "OK";
            alertConfig.OnAction = () =>
            {
                Navigation.PopAsync();
            };
            UserDialogs.Instance.Alert(alertConfig);
        }
    }
}
