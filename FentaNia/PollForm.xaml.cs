/*
 * Builds a questionnaire form page at runtime. The constructor creates a PollViewModel for the
 * given questionnaire id and starts an asynchronous load, and that load's continuation fills the
 * table declared in XAML. Once the view model's questions are loaded, each question becomes a
 * label cell plus an input cell chosen by its type string, all in one table section. A final cell
 * holds cancel and save frames whose taps run the view model's CancelCommand and SaveCommand.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.ViewModels;
using FentaNia.Resx;
using FentaNia.Models;
using FentaNia.Utils;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollForm : ContentPage
    {
        #region Model
        /// <summary>
        /// The view model owns the question list and both dialog commands; the page only reads from
        /// it to build cells.
        /// </summary>
        PollViewModel model;
        #endregion

        public PollForm(int QuestionnaireId, string Title)
        {
            this.Title = Title;
            this.model = new PollViewModel(QuestionnaireId, Navigation);

            // An async void method runs synchronously only up to its first await and then returns,
            // so InitializeComponent below normally runs before the table is filled. Exceptions
            // from the load never reach this constructor.
            LoadQuestionaireAsync(QuestionnaireId);

            InitializeComponent();
        }

        /// <summary>
        /// Loads the questionaire asynchronous.
        /// </summary>
        private async void LoadQuestionaireAsync(int QuestionnaireId)
        {
            await model.LoadPollQuestions();

            var root = new TableRoot("");
            var QuestionairSection = new TableSection("");

            // Questions are added in the order the view model lists them, and each one yields a
            // name cell followed by at most one input cell.
            foreach (FentaNia.Models.QuestionnaireQuestion Question in model.PollQuestions)
            {
                QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetQuestionName(Question));

                // Type strings are matched case-sensitively. For example, "Text" or any unlisted
                // type falls to default, which leaves only the question's name cell with no input.
                switch (Question.QuestionType)
                {
                    case "text":
                        {
                            QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetTextEntry(Question));
                            break;
                        }
                    case "textarea":
                        {
                            QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetTextEditor(Question));
                            break;
                        }
                    case "radio":
                        {
                            QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetRadioButtonGroup(Question));
                            break;
                        }
                    case "checkbox":
                        {
                            QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetCheckboxGroup(Question));
                            break;
                        }
                    case "select":
                        {
                            QuestionairSection.Add(QuestionnaireQuestionToViewCell.GetPickerGroup(Question));
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            
                ////Add cancel and save buttons
            StackLayout DialogButtonStackLayout = new StackLayout
                {
                    Padding = new Thickness(10, 20, 10, 20),
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center
                };
                // A Frame containing a label acts as the button, so taps are handled by the
                // gesture recognizer added below rather than by a Clicked event.
                Frame CancelButton = new Frame
                {
                    StyleClass = new List<String> { "CancelButton" },
                    HasShadow = false,
                    Content = new Label
                    {
                        Text = AppLang.ANULUJ
                    }
                };
                CancelButton.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = model.CancelCommand
                });

                Frame ConfirmButton = new Frame
                {
                    StyleClass = new List<String> { "ConfirmButton" },
                    HasShadow = false,
                    Content = new Label
                    {
                        Text = AppLang.ZAPISZ
                    }
                };
                ConfirmButton.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = model.SaveCommand
                });
            
                DialogButtonStackLayout.Children.Add(CancelButton);
                DialogButtonStackLayout.Children.Add(ConfirmButton);

                ViewCell buttonsViewCell = new ViewCell();
                buttonsViewCell.View = DialogButtonStackLayout;

                // The buttons cell is added after the loop, so it always sits below every question
                // in the same section.
                QuestionairSection.Add(buttonsViewCell);
                
                root.Add(QuestionairSection);

                ///Add Root to View
                QuestionaireTable.Root = root;            

        }
    } 
}
