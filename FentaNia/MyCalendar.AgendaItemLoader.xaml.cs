/*
 * Builds, in code, the view for one speaker in an agenda item template. It is a horizontal row of
 * two photo images, a name label and a company label, each bound to a property under Speaker on
 * the item's binding context. Whether each photo shows comes from a boolean static resource,
 * looked up by FindResource. ModeratorLoader only holds the same two fields here.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace FentaNia
{
	public partial class MyCalendar : ContentPage
	{
		private sealed partial class AgendaItemLoader
		{
			internal sealed class SpeakerLoader
			{
				/// <summary>
				/// FindResource searches these in array order; when null, only the application
				/// resources are consulted.
				/// </summary>
				internal object[] parentValues;
				internal MyCalendar root;

				internal object LoadDataTemplate()
				{
					var speakerLayout = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.StartAndExpand,
						VerticalOptions = LayoutOptions.CenterAndExpand
					};

					var circleImage = new Image();
					circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
					// A missing key throws KeyNotFoundException from FindResource, and a
					// non-boolean resource makes this cast throw.
					circleImage.IsVisible = (bool)FindResource("SpeakerImageCircle");
					circleImage.HorizontalOptions = LayoutOptions.Start;
					circleImage.WidthRequest = 100d;
					circleImage.HeightRequest = 100d;
					// A centre of (50, 50) and radius 50 match the 100 by 100 size request, so the
					// clip is a circle that fills the image.
					circleImage.Clip = new EllipseGeometry
					{
						Center = new Point(50d, 50d),
						RadiusX = 50d,
						RadiusY = 50d
					};
					speakerLayout.Children.Add(circleImage);

					var squareImage = new Image();
					squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
					// This key is separate from the circle's key, so both photos, one or neither
					// can show.
					squareImage.IsVisible = (bool)FindResource("SpeakerImageSquere");
					squareImage.HorizontalOptions = LayoutOptions.Start;
					squareImage.WidthRequest = 100d;
					squareImage.HeightRequest = 100d;
					speakerLayout.Children.Add(squareImage);

					var nameLabel = new Label
					{
						StyleClass = new List<string>(1) { "SpeakerName" },
						HorizontalOptions = LayoutOptions.StartAndExpand
					};
					nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
					speakerLayout.Children.Add(nameLabel);

					var companyLabel = new Label
					{
						StyleClass = new List<string>(1) { "SpeakerCompany" },
						HorizontalOptions = LayoutOptions.StartAndExpand,
						FontSize = 10d,
						FontAttributes = FontAttributes.None
					};
					companyLabel.SetBinding(Label.TextProperty, "Speaker.Company");
					speakerLayout.Children.Add(companyLabel);

					return speakerLayout;
				}

				/// <summary>
				/// The first parent that holds the key wins; entries that are not VisualElements
				/// are skipped.
				/// </summary>
				private object FindResource(string key)
				{
					if (parentValues != null)
					{
						foreach (var parent in parentValues)
						{
							if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
								return value;
						}
					}
					var application = Application.Current;
					if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
						return applicationValue;
					throw new KeyNotFoundException("StaticResource not found for key " + key);
				}
			}

			internal sealed partial class ModeratorLoader
			{
				internal object[] parentValues;
				internal MyCalendar root;
			}
		}
	}
}
