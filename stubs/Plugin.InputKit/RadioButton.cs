// Stand-in for the Plugin.InputKit package: a tappable radio button drawn as a "(*)"/"( )" label next to its text
// label, and the group that keeps one of its radio buttons checked and its SelectedIndex in step.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButton : StackLayout
    {
        readonly Label circle = new Label { Text = "( )" };
        readonly Label label = new Label();

        public RadioButton()
        {
            Orientation = StackOrientation.Horizontal;
            Children.Add(circle);
            Children.Add(label);
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = true) });
        }

        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool),
            typeof(RadioButton), false, BindingMode.TwoWay, propertyChanged: (b, o, n) =>
            {
                var radio = (RadioButton)b;
                radio.circle.Text = (bool)n ? "(*)" : "( )";
                if ((bool)n)
                    (radio.Parent as RadioButtonGroupView)?.Select(radio);
            });

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public object Value { get; set; }
        public string Text { get => label.Text; set => label.Text = value; }
        public double TextFontSize { get => label.FontSize; set => label.FontSize = value; }
        public Color Color { get => circle.TextColor; set => circle.TextColor = value; }
    }

    public class RadioButtonGroupView : StackLayout
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int),
            typeof(RadioButtonGroupView), -1, BindingMode.TwoWay, propertyChanged: (b, o, n) =>
            {
                var radios = ((RadioButtonGroupView)b).Radios;
                if ((int)n >= 0 && (int)n < radios.Count)
                    radios[(int)n].IsChecked = true;
            });

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        List<RadioButton> Radios => Children.OfType<RadioButton>().ToList();

        // Unchecks the other radio buttons and points SelectedIndex at the checked one.
        internal void Select(RadioButton radio)
        {
            var radios = Radios;
            foreach (var other in radios.Where(r => r != radio))
                other.IsChecked = false;
            SelectedIndex = radios.IndexOf(radio);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is RadioButton radio)
            {
                if (radio.IsChecked)
                    Select(radio);
                else if (Radios.IndexOf(radio) == SelectedIndex)
                    radio.IsChecked = true;
            }
        }
    }
}
