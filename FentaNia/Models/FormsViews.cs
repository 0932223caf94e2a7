/*
 * Bindable models for a form's questions and their answer choices, with every property write
 * passed through ViewModelBase.SetProperty. A FormQuestion owns its list of FormQuestionAnswer
 * items.
 */
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Collections.Generic;

namespace FentaNia.Models
{
    public class FormQuestion : ViewModelBase
    {
        private int id;
        private int parentQuestionId;
        private string type;
        private string name;
        private string description;
        private bool isObligatory;
        /// <summary>
        /// List&lt;T&gt; raises no collection-change notifications, so only assigning a new list
        /// through Answers goes through SetProperty; adding or removing items in place does not.
        /// </summary>
        private List<FormQuestionAnswer> answers;
        private string answer;

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public int ParentQuestionId
        {
            get => parentQuestionId;
            set => SetProperty(ref parentQuestionId, value);
        }

        public string Type
        {
            get => type;
            set => SetProperty(ref type, value);
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        public bool IsObligatory
        {
            get => isObligatory;
            set => SetProperty(ref isObligatory, value);
        }

        public List<FormQuestionAnswer> Answers
        {
            get => answers;
            set => SetProperty(ref answers, value);
        }

        public string Answer
        {
            get => answer;
            set => SetProperty(ref answer, value);
        }

        /// <summary>
        /// Starts at -1, a value no zero-based list position takes, instead of the default 0 that
        /// would match the first entry.
        /// </summary>
        private int selectedItem = -1;
        public int SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }
    }

    public class FormQuestionAnswer : ViewModelBase
    {
        private int id;
        private string answer;
        /// <summary>
        /// Each choice keeps its own Selected flag, and nothing in these classes keeps it in step
        /// with the owning question's SelectedItem or Answer.
        /// </summary>
        private bool selected;

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string Answer
        {
            get => answer;
            set => SetProperty(ref answer, value);
        }

        public bool Selected
        {
            get => selected;
            set => SetProperty(ref selected, value);
        }
    }
}
