/*
 * Builds an information page as an accordion whose sections come from the view model's
 * InformationList, with each section's title and items bound to its Title and List and items drawn
 * through HTMLTemplate.
 */
using System.Collections.Generic;

using FentaNia.CustomViews;
using FentaNia.ViewModels;
using FentaNia.Resx;

using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Information : ContentPage
    {
        public Information()
        {
            InformationViewModel viewModel = new InformationViewModel();

            AccordionView accordion = new AccordionView(new DataTemplate(typeof(HTMLTemplate)));

            // The path is given as a string, so it resolves against the BindingContext that is
            // assigned a few lines below.
            accordion.SetBinding(AccordionView.ItemsSourceProperty, "InformationList");
            accordion.Template.SetBinding(AccordionSectionView.TitleProperty, new Binding("Title"));
            accordion.Template.SetBinding(AccordionSectionView.ItemsSourceProperty, new Binding("List"));

            accordion.BindingContext = new InformationViewModel();

            Content = accordion;

            Title = AppLang.INFORMACJE;

            Padding = new Thickness(15, 15, 15, 15);
        }
    }
}
