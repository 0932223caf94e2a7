// Stand-in for the Plugin.InputKit package: a tappable check box drawn as a "[x]"/"[ ]" label next to its text label.
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : StackLayout
    {
        public enum CheckType { Box, Check, Cross, Star, Material }

        readonly Label box = new Label { Text = "[ ]" };
        readonly Label label = new Label();

        public CheckBox()
        {
            Orientation = StackOrientation.Horizontal;
            Children.Add(box);
            Children.Add(label);
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = !IsChecked) });
        }

        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool),
            typeof(CheckBox), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CheckBox)b).box.Text = (bool)n ? "[x]" : "[ ]");

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        /// <summary>
        /// Type is only stored here, and every type shows the same "[x]" text, whereas InputKit
        /// draws a different mark for each check type.
        /// </summary>
        public CheckType Type { get; set; }
        public int Key { get; set; }
        public string Text { get => label.Text; set => label.Text = value; }
        public double TextFontSize { get => label.FontSize; set => label.FontSize = value; }
        public Color Color { get => box.TextColor; set => box.TextColor = value; }
    }
}
