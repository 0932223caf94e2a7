/*
 * Builds Xamarin.Forms list cells for questionnaire questions. Unlike the form builders,
 * GetQuestionName returns a cell of its own, and each input builder returns only the controls, so
 * a question takes a heading cell and then an input cell. Bindings name QuestionnaireQuestion and
 * QuestionnaireAnswer properties by string. The Entry, Editor and Picker bindings write answers
 * back through those controls' default two-way modes.
 */
using FentaNia.Models;
using FentaNia.Resx;
using System;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    using Plugin.InputKit.Shared.Controls;
    /// <summary>
    /// CheckBox and RadioButton resolve to Plugin.InputKit controls through the using inside the
    /// namespace.
    /// </summary>
    public class QuestionnaireQuestionToViewCell
    {
        public static ViewCell GetQuestionName(QuestionnaireQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(10, 15, 10, 15)
            };
            Label lbName = new Label()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 18,
                Text = question.Name,
                TextColor = (Color)Application.Current.Resources["PrimaryColor"]
            };
            stack.Children.Add(lbName);

            // The description label is added for every question, even one with an empty or null
            // description. Both colors must exist as application resources.
            Label lbDescription = new Label()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 12,
                Text = question.Description,
                TextColor = (Color)Application.Current.Resources["SecondaryColor"]
            };
            stack.Children.Add(lbDescription);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetTextEntry(QuestionnaireQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(10, 15, 10, 15)
            };

            // Unlike the form version, this entry shows the WPISZ_ODPOWIEDZ placeholder, and no
            // heading is added to the cell.
            Entry entry = new Entry() { BindingContext = question, AutomationId = question.Id.ToString(), Placeholder = AppLang.WPISZ_ODPOWIEDZ };
            entry.SetBinding(Entry.TextProperty, "Answer");
            stack.Children.Add(entry);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetTextEditor(QuestionnaireQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(10, 15, 10, 15)
            };

            // The empty Text is overwritten by Answer once the binding is applied.
            Editor editor = new Editor() { BindingContext = question, AutomationId = question.Id.ToString(), Placeholder = AppLang.WPISZ_ODPOWIEDZ, Text = string.Empty, HeightRequest = 150 };
            editor.SetBinding(Editor.TextProperty, "Answer");
            stack.Children.Add(editor);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetCheckboxGroup(QuestionnaireQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5)
            };

            // One checkbox per answer, each bound to that answer's Selected, so several answers
            // can be chosen together.
            foreach (QuestionnaireAnswer answer in question.Answers)
            {
                CheckBox typeCheckbox = new CheckBox()
                {
                    Type = CheckBox.CheckType.Material,
                    Color = Color.FromHex("#062559"),
                    Text = answer.Answer,
                    Key = answer.Id,
                    TextFontSize = 12,
                    BindingContext = answer
                };
                typeCheckbox.SetBinding(CheckBox.IsCheckedProperty, "Selected");
                stack.Children.Add(typeCheckbox);
            }

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetRadioButtonGroup(QuestionnaireQuestion question)
        {
            // The group itself is the cell's view. Its SelectedIndex is bound to the question's
            // SelectedItem, and each radio's IsChecked is bound to its answer's Selected, with
            // radios added in the order of question.Answers.
            RadioButtonGroupView typeStack = new RadioButtonGroupView
            {
                Padding = new Thickness(10, 10, 10, 10),
                BindingContext = question
            };
            typeStack.SetBinding(RadioButtonGroupView.SelectedIndexProperty, "SelectedItem");

            foreach (QuestionnaireAnswer answer in question.Answers)
            {
                RadioButton typeRadio = new RadioButton()
                {
                    Text = answer.Answer,
                    TextFontSize = 12,
                    Color = Color.FromHex("#062559"),
                    Value = answer.Id,
                    BindingContext = answer
                };
                typeRadio.SetBinding(RadioButton.IsCheckedProperty, "Selected");
                typeStack.Children.Add(typeRadio);
            }

            return new ViewCell()
            {
                View = typeStack
            };
        }

        public static ViewCell GetPickerGroup(QuestionnaireQuestion question)
        {
            StackLayout typeStack = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5)
            };

            Picker typePicker = new Picker() { Title = AppLang.WYBIERZ_OPCJE, BindingContext = question };
            // SelectedItem holds an index into the picker items, which are the answer texts in the
            // order of question.Answers; -1 means no choice.
            typePicker.SetBinding(Picker.SelectedIndexProperty, "SelectedItem");

            foreach (QuestionnaireAnswer answer in question.Answers)
            {
                typePicker.Items.Add(answer.Answer);
            }

            typeStack.Children.Add(typePicker);

            return new ViewCell()
            {
                View = typeStack
            };
        }
    }
}
