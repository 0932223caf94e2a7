/*
 * A named form with its list of questions in order, each property stored through SetProperty.
 * QuestionList is null until it is assigned.
 */
using SOLVEVAN.Xamarin.Toolkit;
using System.Collections.Generic;

namespace FentaNia.Models
{
    public class Form : ViewModelBase
    {
        private int id;
        private string name;
        private List<FormQuestion> questionList;
        public int Id { get => id; set => SetProperty(ref id, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public List<FormQuestion> QuestionList { get => questionList; set => SetProperty(ref questionList, value); }
    }
}
