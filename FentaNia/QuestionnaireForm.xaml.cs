/*
 * Builds the questionnaire page as a table at run time. The constructor creates a view model for
 * the given questionnaire id and page navigation, then starts loading without waiting for it. Once
 * the view model has loaded its questions, each question becomes a name cell plus an input cell
 * chosen by its type. A final row holds Cancel and Save buttons bound to the view model's
 * commands, and the finished root is assigned to the table.
 */
using FentaNia.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireForm : ContentPage
    {
        /// <summary>
        /// Shared between the load routine and the button gesture recognizers, which bind to its
        /// commands.
        /// </summary>
        QuestionnaireViewModel model;

        public QuestionnaireForm(int QuestionnaireId,string Title)
        {
            // The Title parameter hides the page's Title property, so the property is set through
            // base.
            base.Title = Title;
            model = new QuestionnaireViewModel(QuestionnaireId,Navigation);
            // The returned task is not awaited, so InitializeComponent runs while the questions
            // load.
            LoadQuestionaireAsync(QuestionnaireId);
            InitializeComponent();
        }

        private async void LoadQuestionaireAsync(int QuestionnaireId)
        {
            // The questions must be loaded before the loop below reads them.
            await model.LoadQuestionnaireQuestions();

            TableRoot tableRoot = new TableRoot("");
            TableSection tableSection = new TableSection("");
            
            foreach (var item in model.QuestionnaireQuestions)
            {
                tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetQuestionName(item));
                // Any type other than these five adds only the name cell, with no input.
                switch (item.QuestionType)
                {
                    case "text":
                        tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetTextEntry(item));
                        break;
                    case "textarea":
                        tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetTextEditor(item));
                        break;
                    case "radio":
                        tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetRadioButtonGroup(item));
                        break;
                    case "checkbox":
                        tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetCheckboxGroup(item));
                        break;
                    case "select":
                        tableSection.Add(Utils.QuestionnaireQuestionToViewCell.GetPickerGroup(item));
                        break;
                }

                
            }
            //ADD BUTTONS TO TABLE

            StackLayout buttonsStackLayout = new StackLayout { Padding = new Thickness(10, 20, 10, 20), Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };

            // Each button is a styled Frame with a label; a tap runs the bound command.
            Frame btnCancel = new Frame { StyleClass = new List<string> { "CancelButton"}, Content = new Label { Text = Resx.AppLang.ANULUJ }  };
            var btnCancelGR = new TapGestureRecognizer {  Command = model.CancelCommand };
            btnCancel.GestureRecognizers.Add(btnCancelGR);

            Frame btnConfirm = new Frame { StyleClass = new List<string> { "ConfirmButton" }, Content = new Label { Text = Resx.AppLang.ZAPISZ } };
            var btnConfirmGR = new TapGestureRecognizer { Command = model.SaveCommand };
            btnConfirm.GestureRecognizers.Add(btnConfirmGR);


            buttonsStackLayout.Children.Add(btnCancel);
            buttonsStackLayout.Children.Add(btnConfirm);

            ViewCell buttonsViewCell = new ViewCell
            {
                View = buttonsStackLayout
            };

            // Added after the loop, so the buttons row always sits below the last question.
            tableSection.Add(buttonsViewCell);
            //END OF ADD BUTTONS TO TABLE

            tableRoot.Add(tableSection);
            QuestionaireTable.Root = tableRoot;
        }
    }
}
