/*
 * Builds the group-header cell for a grouped list: a bold label showing each group's
 * InvitationGroup value, with colour and alignment taken from resources found on the page or else
 * the application.
 */
using FentaNia.Utils;

using Xamarin.Forms;

namespace FentaNia
{
    public partial class Networking : TabbedPage
    {
        object LoadDataTemplate()
        {
            var label = new Label();
            // The cast throws if the resource is not a Color.
            label.TextColor = (Color)FindStaticResource("PrimaryColor");
            label.FontAttributes = FontAttributes.Bold;
            label.FontSize = 20;
            label.Margin = new Thickness(0.0, 10.0, 0.0, 10.0);
            label.HorizontalTextAlignment = (TextAlignment)FindStaticResource("ListHeaderAllignment");
            label.SetBinding(Label.TextProperty, "InvitationGroup");
            var viewCell = new ViewCell();
            viewCell.View = label;
            return viewCell;
        }

        object FindStaticResource(string key)
        {
            object value;
            // Page-level resources win over application-wide ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
