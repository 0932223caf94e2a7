/*
 * Runs a registration form. LoadRegistrationForm fetches the form and its terms.
 * SaveRegistrationForm checks the obligatory fields and encodes every answer and every ticked term
 * as delimited strings, then posts them with the form id. Saving reads Form.QuestionList, so it
 * needs a load that returned true first. The server's reply code selects the message shown, and
 * only a success closes the page.
 */
using ISP.Xamarin.Toolkit;
using FentaNia.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;

using Acr.UserDialogs;
using FentaNia.Utils;


namespace FentaNia.ViewModels
{
    public class RegistrationFormViewModel : ViewModelBase
    {
        protected INavigation Navigation { get; set; }

        public ICommand CancelCommand;
        public ICommand SaveCommand;

        /// <summary>
        /// Set only by LoadRegistrationForm; its Id is sent together with the answers.
        /// </summary>
        private Form form;
        public ObservableCollection<RegistrationTerm> registrationTermList = new ObservableCollection<RegistrationTerm>();


        public RegistrationFormViewModel(INavigation navigation)
        {
            this.Navigation = navigation;

            CancelCommand = new Command(() => CancelRegistrationForm());
            SaveCommand = new Command(() => SaveRegistrationForm());
        }

        /// <summary>
        /// Returns false, after telling the user, when the form or its terms could not be loaded.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> LoadRegistrationForm()
        {
            try
            {
                // The two requests run one after the other; if the first throws, the second is
                // skipped and the null check below decides the outcome.
                Form = await new FormREST().LoadRegistrationFormAsync();
                RegistrationTermList = await new RegistrationTermREST().LoadRegistrationTermsAsync();
            }
            catch (Exception ex)
            {
            }
            // The loaders give null when the request fails, and a form without questions when the
            // reply is not a success.
            if (Form?.QuestionList != null && RegistrationTermList != null)
                return true;
            AlertConfig alertConfigError = new AlertConfig();
            alertConfigError.Message = "Błąd połączenia. Spróbuj ponownie.";
            alertConfigError.OkText = "OK";
            UserDialogs.Instance.Alert(alertConfigError);
            return false;
        }

        public Form Form
        {
            get { return this.form; }
            set { SetProperty(ref this.form, value); }
        }

        public ObservableCollection<RegistrationTerm> RegistrationTermList
        {
            get { return this.registrationTermList; }
            set { SetProperty(ref this.registrationTermList, value); }
        }

        public void CancelRegistrationForm()
        {
        }

        public async void SaveRegistrationForm()
        {
            string result = string.Empty;
            List<string> formAnswersList = new List<string>();
            List<string> termAnswersList = new List<string>();

            // Validation and encoding share this loop, so the first obligatory field found empty
            // stops the save with an alert and nothing is sent.
            foreach (var formQuestion in Form.QuestionList)
            {
                if (formQuestion.Type == "text" || formQuestion.Type == "textarea" || formQuestion.Type == "password")
                {
                    // Only null counts as missing here, so an empty string passes the obligatory
                    // check.
                    if(formQuestion.IsObligatory && formQuestion.Answer == null)
                    {
                        AlertConfig alertConfigError = new AlertConfig();
                        alertConfigError.Message = "Pole " + formQuestion.Name + " jest obowiązkowe";
                        alertConfigError.OkText = "OK";
                        UserDialogs.Instance.Alert(alertConfigError);
                        return;
                    }
                }
                else if (formQuestion.Type == "select" || formQuestion.Type == "radio")
                { 
                    // SelectedItem -1 means nothing was chosen; checkbox questions are not checked
                    // for being obligatory.
                    if (formQuestion.IsObligatory && formQuestion.SelectedItem == -1)
                    {
                        AlertConfig alertConfigError = new AlertConfig();
                        alertConfigError.Message = "Pole " + formQuestion.Name + " jest obowiązkowe";
                        alertConfigError.OkText = "OK";
                        UserDialogs.Instance.Alert(alertConfigError);
                        return;
                    }
                }
            

                // Same encoding as the questionnaire: "id<::>value", with ticked checkbox ids
                // joined by <||>, for example 4<::>2<||>6.
                string answer = formQuestion.Id.ToString() + "<::>";

                if ((formQuestion.Type == "text") || (formQuestion.Type == "textarea"))
                {
                    answer += formQuestion.Answer;
                }
                else if (formQuestion.Type == "password")
                {
                    // Sends the string returned by CoreFunctions.hex_sha1 in place of the typed
                    // password.
                    answer += CoreFunctions.hex_sha1(formQuestion.Answer);
                }
                else if (formQuestion.Type == "radio")
                {
                    // An out-of-range SelectedItem appends nothing, which leaves just "id<::>".
                    for (int i = 0; i < formQuestion.Answers.Count; i++)
                    {
                        if (i == formQuestion.SelectedItem)
                        {
                            answer += formQuestion.Answers[i].Id.ToString();
                            break;
                        }
                    }
                }
                else if (formQuestion.Type == "select")
                {
                    for (int i = 0; i < formQuestion.Answers.Count; i++)
                    {
                        if (i == formQuestion.SelectedItem)
                        {
                            answer += formQuestion.Answers[i].Id.ToString();
                            break;
                        }
                    }
                }
                else if (formQuestion.Type == "checkbox")
                {
                    List<string> answers = new List<string>();

                    for (int i = 0; i < formQuestion.Answers.Count; i++)
                    {
                        if(formQuestion.Answers[i].Selected == true)
                        {	
							answers.Add(formQuestion.Answers[i].Id.ToString());
                        }
                    }

                    answer += string.Join("<||>", answers);
                }
            

                formAnswersList.Add(answer);
            }

            // Runs only after every question has passed; an obligatory checkbox term left unticked
            // stops the save with an alert.
            foreach (var term in registrationTermList)
            {
                if(term.Type == "checkbox" && term.IsObligatory == true && term.Selected == false)
                {
                    AlertConfig alertConfigError = new AlertConfig();
                    alertConfigError.Message = "Proszę zaznaczyć obowiązkowy warunek";
                    alertConfigError.OkText = "OK";
                    UserDialogs.Instance.Alert(alertConfigError);
                    return;
                }

                // Every ticked term contributes its id, whether it is obligatory or not.
                if(term.Selected == true)
                {
                    termAnswersList.Add(term.Id.ToString());
                }
            }


            // Both lists are joined with <&>. For example, terms 1 and 3 ticked give 1<&>3, and no
            // ticked terms give an empty string.
            string formAnswers = string.Join("<&>", formAnswersList);
            string termAnswers = string.Join("<&>", termAnswersList);

            FormREST formRest = new FormREST();
            result = await formRest.SaveFormResult(form.Id, formAnswers, termAnswers);
            // Only "OK" closes the page, once its alert is dismissed; a reply other than OK,
            // DUPLICATE_EMAIL or NOT_AUTHORIZED shows nothing and leaves the form open.
            if(result == "OK")
            { 
                AlertConfig alertConfig = new AlertConfig();
                alertConfig.Message = "Dziękujemy, zostałeś zarejestrowany na Konferencję Managerów Nordvale 2024";
                alertConfig.OkText = "OK";
                alertConfig.OnAction = () =>
                {
                    Navigation.PopAsync();
                };
                UserDialogs.Instance.Alert(alertConfig);
            }
            else if(result == "DUPLICATE_EMAIL")
            {
                AlertConfig alertConfigError = new AlertConfig();
                alertConfigError.Message = "Adres e-mail już został zarejestrowany";
                alertConfigError.OkText = "OK";
                UserDialogs.Instance.Alert(alertConfigError);
            }
            else if (result == "NOT_AUTHORIZED")
            {
                AlertConfig alertConfigError = new AlertConfig();
                alertConfigError.Message = "Adres e-mail musi być w domenie @nordvale.example";
                alertConfigError.OkText = "OK";
                UserDialogs.Instance.Alert(alertConfigError);
            }
        }
    }
}
