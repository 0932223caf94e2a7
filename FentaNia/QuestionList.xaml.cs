/*
 * Page whose XAML bindings read from a view model built for the agenda item id passed in.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionList : ContentPage
    {
        QuestionAgendaViewModel model;

        public QuestionList(int AgendaItemId)
        {
            model = new QuestionAgendaViewModel(AgendaItemId);
            // Set before InitializeComponent, so bindings resolve against this model as the XAML
            // loads.
            BindingContext = model;
            InitializeComponent();
        }
    }
}
