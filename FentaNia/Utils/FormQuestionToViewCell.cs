/*
 * Builds Xamarin.Forms list cells for form questions, with one builder per answer style: text,
 * password, multi-line text, checkboxes, radio buttons and picker. Each builder makes a padded
 * StackLayout, puts the heading from GetQuestionName on top, and adds controls whose bindings name
 * FormQuestion or FormQuestionAnswer properties by string. It then wraps the stack in a ViewCell.
 * The Entry, Editor and Picker bindings use those controls' default two-way modes, so answers are
 * written back into the question objects.
 */
using FentaNia.Models;
using FentaNia.Resx;
using System;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    using Plugin.InputKit.Shared.Controls;
    /// <summary>
    /// The Plugin.InputKit using sits inside the namespace, so CheckBox and RadioButton below
    /// resolve to that library's controls ahead of any Xamarin.Forms ones.
    /// </summary>
    public class FormQuestionToViewCell
    {
        /// <summary>
        /// Returns a bare StackLayout rather than a cell so that every builder can nest it. The
        /// PrimaryColor and SecondaryColor application resources must exist when this runs.
        /// </summary>
        public static StackLayout GetQuestionName(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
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

            // The description label is skipped only for an exactly empty string, so a null
            // description still adds a label.
            if (question.Description != String.Empty)
            {
                Label lbDescription = new Label()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 12,
                    Text = question.Description,
                    TextColor = (Color)Application.Current.Resources["SecondaryColor"]
                };
                stack.Children.Add(lbDescription);
            }

            return stack;
        }

        public static ViewCell GetTextEntry(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            // The binding names the question's Answer property, and AutomationId carries the
            // question Id as text.
            Entry entry = new Entry() {BindingContext = question, AutomationId = question.Id.ToString() };
            entry.SetBinding(Entry.TextProperty, "Answer");
            stack.Children.Add(entry);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetTextPassword(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            // Same as GetTextEntry, except that IsPassword masks the typed characters.
            Entry entry = new Entry() 
            {
                BindingContext = question,
                IsPassword = true,
                AutomationId = question.Id.ToString()
            };
            entry.SetBinding(Entry.TextProperty, "Answer");
            stack.Children.Add(entry);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetTextEditor(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            // The empty Text set here is replaced by the Answer value once the binding below is
            // applied.
            Editor editor = new Editor() { BindingContext = question, AutomationId = question.Id.ToString(), Placeholder = AppLang.WPISZ_ODPOWIEDZ, Text = string.Empty, HeightRequest = 150 };
            editor.SetBinding(Editor.TextProperty, "Answer");
            stack.Children.Add(editor);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetCheckboxGroup(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            StackLayout typeStack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            // One checkbox per answer, each bound to its own answer's Selected, so any number of
            // answers can be chosen at once.
            foreach (FormQuestionAnswer answer in question.Answers)
            {
                CheckBox typeCheckbox = new CheckBox()
                {
                    Type = CheckBox.CheckType.Material,
                    Color = Color.FromHex("#1c1c1c"),
                    Text = answer.Answer,
                    Key = answer.Id,
                    TextFontSize = 12,
                    BindingContext = answer
                };
                typeCheckbox.SetBinding(CheckBox.IsCheckedProperty, "Selected");
                typeStack.Children.Add(typeCheckbox);
            }

            stack.Children.Add(typeStack);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetRadioButtonGroup(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            RadioButtonGroupView typeStack = new RadioButtonGroupView
            {
                Padding = new Thickness(0, 5, 0, 5),
                BindingContext = question
            };
            // Selection is bound at two levels: the group's SelectedIndex to the question's
            // SelectedItem, and each radio's IsChecked to its answer's Selected. Radios are added
            // in the order of question.Answers, so the index counts positions in that list.
            typeStack.SetBinding(RadioButtonGroupView.SelectedIndexProperty, "SelectedItem");

            foreach (FormQuestionAnswer answer in question.Answers)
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

            stack.Children.Add(typeStack);

            return new ViewCell()
            {
                View = stack
            };
        }

        public static ViewCell GetPickerGroup(FormQuestion question)
        {
            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            stack.Children.Add(GetQuestionName(question));

            StackLayout typeStack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 5)
            };

            Picker typePicker = new Picker() { Title = AppLang.WYBIERZ_OPCJE, BindingContext = question };
            // SelectedItem holds the picker index, not an answer. Items are the answer texts in
            // the order of question.Answers, so 2 means the third answer and -1 means nothing is
            // chosen.
            typePicker.SetBinding(Picker.SelectedIndexProperty, "SelectedItem");

            foreach (FormQuestionAnswer answer in question.Answers)
            {
                typePicker.Items.Add(answer.Answer);
            }

            typeStack.Children.Add(typePicker);
            stack.Children.Add(typeStack);

            return new ViewCell()
            {
                View = stack
            };
        }
    }
}
