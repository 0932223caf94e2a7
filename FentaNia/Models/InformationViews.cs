/*
 * Bindable models for titled groups of HTML fragments. A group's Title goes through SetProperty,
 * but List is a plain auto-property that bypasses it.
 */
using SOLVEVAN.Xamarin.Toolkit;
using System.Collections.Generic;

namespace FentaNia.Models
{
    public class InformationHTMLList : ViewModelBase
    {
        string title;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public IEnumerable<InformationHTMLView> List { get; set; }
    }

    public class InformationHTMLView : ViewModelBase
    {
        int id;
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        string html;
        public string HTML
        {
            get => html;
            set => SetProperty(ref html, value);
        }
    }
}
