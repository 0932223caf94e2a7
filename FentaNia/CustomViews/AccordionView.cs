/*
 * Builds a vertical, scrolling accordion. AccordionView makes one AccordionSectionView for each
 * item of its ItemsSource. Each section shows a header button above a hidden list, which it fills
 * from its own ItemsSource using the shared item template. Both classes rebuild their children
 * from scratch whenever their ItemsSource is set to a new value. A click on a header only toggles
 * that section's list.
 */
using System.Collections;
using Xamarin.Forms;

namespace FentaNia.CustomViews
{
    /// <summary>
    /// A scrolling list of sections, one AccordionSectionView per item of ItemsSource; Template builds
    /// each section and carries the bindings set on it.
    /// </summary>
    public class AccordionView : ScrollView
    {
        /// <summary>
        /// PopulateSections runs after each change of value, so setting ItemsSource is what builds
        /// the sections. Setting the same reference again raises no change and rebuilds nothing.
        /// Later additions to or removals from the collection are not observed here.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(AccordionView),
            propertyChanged: (bindable, oldValue, newValue) => ((AccordionView)bindable).PopulateSections());

        /// <summary>
        /// Holds the sections in ItemsSource order and is the ScrollView's only content.
        /// </summary>
        readonly StackLayout sections = new StackLayout();

        public AccordionView(DataTemplate itemTemplate)
        {
            // Each CreateContent call makes a new section that shares the one itemTemplate and
            // uses it for its own inner rows.
            Template = new DataTemplate(() => new AccordionSectionView(itemTemplate));
            Content = sections;
        }

        public DataTemplate Template { get; }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        void PopulateSections()
        {
            // Clearing first makes a new ItemsSource replace the old sections instead of adding to
            // them. A null ItemsSource leaves the accordion empty.
            sections.Children.Clear();
            foreach (var item in ItemsSource ?? new object[0])
            {
                var section = (View)Template.CreateContent();
                // Bindings that Template carries, such as Title or ItemsSource, resolve against
                // this item. If the bound item list has three entries, the section gets three
                // inner views. Sections already built keep their content until ItemsSource changes
                // again.
                section.BindingContext = item;
                sections.Children.Add(section);
            }
        }
    }

    /// <summary>
    /// A title button that shows or hides the section's items, each built from the item template.
    /// </summary>
    public class AccordionSectionView : StackLayout
    {
        /// <summary>
        /// Copies each new Title straight into the header button's text. Field initialisers run
        /// before any property can change, so header already exists here.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(AccordionSectionView),
            propertyChanged: (bindable, oldValue, newValue) => ((AccordionSectionView)bindable).header.Text = (string)newValue);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(AccordionSectionView),
            propertyChanged: (bindable, oldValue, newValue) => ((AccordionSectionView)bindable).PopulateItems());

        readonly Button header = new Button();
        /// <summary>
        /// Starts hidden, so a section shows only its title until its header is clicked.
        /// </summary>
        readonly StackLayout items = new StackLayout { IsVisible = false };
        readonly DataTemplate itemTemplate;

        public AccordionSectionView(DataTemplate itemTemplate)
        {
            this.itemTemplate = itemTemplate;
            // Each click flips visibility. The rows are built whether or not the list is shown.
            header.Clicked += (sender, e) => items.IsVisible = !items.IsVisible;
            Children.Add(header);
            Children.Add(items);
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        void PopulateItems()
        {
            // Same rebuild rule as the sections: the old rows are cleared, and a null ItemsSource
            // leaves the list empty.
            items.Children.Clear();
            foreach (var item in ItemsSource ?? new object[0])
            {
                var view = (View)itemTemplate.CreateContent();
                view.BindingContext = item;
                items.Children.Add(view);
            }
        }
    }
}
