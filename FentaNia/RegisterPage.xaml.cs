/*
 * Builds the registration screen at runtime from data loaded by the view model. Each form question
 * and registration term becomes a table cell, grouped into sections. A tappable frame at the end
 * runs the model's save command, and the finished table becomes the root of RegistrationFormTable.
 */
using System;
using FentaNia.Models;
using FentaNia.Utils;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        private RegistrationFormViewModel model;

        public RegisterPage()
        {
            // The model gets the page's Navigation so its commands can navigate, and it exists
            // before the form load starts.
            model = new RegistrationFormViewModel(Navigation);
            InitializeComponent();
            // This call is not awaited, so the constructor returns while loading continues, and
            // the table appears only when the load finishes. It runs after InitializeComponent
            // because RegistrationFormTable must already exist when the root is assigned.
            LoadRegistrationFormAsync();
        }
        private async void LoadRegistrationFormAsync()
        {
            // Must finish before the table is built, since Form and RegistrationTermList are
            // filled by this call; when they could not be loaded no table is built.
            if (!await model.LoadRegistrationForm())
                return;
            var table = new TableRoot("Formularz rejestracji");

            var userFormSection = new TableSection("Dane osobowe");
            userFormSection.TextColor = Color.Black;
            foreach (FormQuestion question in model.Form.QuestionList)
            {
                // The match is on exact, case-sensitive strings. A question whose type is not one
                // of these six gets no cell and does not appear in the form.
                switch (question.Type)
                {
                    case "text":
                        userFormSection.Add(FormQuestionToViewCell.GetTextEntry(question));
                        break;
                    case "password":
                        userFormSection.Add(FormQuestionToViewCell.GetTextPassword(question));
                        break;
                    case "textarea":
                        userFormSection.Add(FormQuestionToViewCell.GetTextEditor(question));
                        break;
                    case "radio":
                        userFormSection.Add(FormQuestionToViewCell.GetRadioButtonGroup(question));
                        break;
                    case "checkbox":
                        userFormSection.Add(FormQuestionToViewCell.GetCheckboxGroup(question));
                        break;
                    case "select":
                        userFormSection.Add(FormQuestionToViewCell.GetPickerGroup(question));
                        break;
                }
            }
            table.Add(userFormSection);

            // The terms section is added only when at least one term exists. A term whose type is
            // neither "checkbox" nor "info" is skipped.
            if (model.RegistrationTermList.Count > 0)
            {
                var registrationTermsSection = new TableSection("Warunki rejestracji & RODO");
                registrationTermsSection.TextColor = Color.Black;

                foreach (RegistrationTerm term in model.RegistrationTermList)
                {
                    switch (term.Type)
                    {
                        case "checkbox":
                            registrationTermsSection.Add(RegistrationTermToViewCell.GetCheckboxTerm(term));
                            break;
                        case "info":
                            registrationTermsSection.Add(RegistrationTermToViewCell.GetInfoTerm(term));
                            break;
                    }

                }
                table.Add(registrationTermsSection);
            }

            // This section has no title, so the button sits below the other sections with no
            // header.
            var submitSection = new TableSection();
            var submitStackLayout = new StackLayout
            {
                Padding = new Thickness(10, 20, 10, 20),
                Orientation=StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            // A styled Frame acts as the button. It has no click event of its own, so a tap
            // gesture recognizer carries the command.
            Frame registrationButton = new Frame
            {
                StyleClass = new[] { "ConfirmButton" },
                HeightRequest = 25,
                Content = new Label
                {
                    Text = "Zarejestruj się"
                }
            };
            var registrationButtonTapGestureRecognizer = new TapGestureRecognizer();
            registrationButtonTapGestureRecognizer.Command = model.SaveCommand;
            registrationButton.GestureRecognizers.Add(registrationButtonTapGestureRecognizer);

            submitStackLayout.Children.Add(registrationButton);
            var submitViewCell = new ViewCell();
            submitViewCell.View = submitStackLayout;
            submitSection.Add(submitViewCell);
            table.Add(submitSection);

            // Assigning Root replaces the whole table at once, in this order: personal data, then
            // terms if any, then submit.
            RegistrationFormTable.Root = table;

        }
    }
}
