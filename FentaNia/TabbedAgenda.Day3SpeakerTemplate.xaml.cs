/*
 * Builds the views for one speaker entry in a list template: a vertical stack with two photo
 * images, a name label and a position label, all bound to paths under Speaker on the item's
 * binding context. LoadDataTemplate creates and wires these views and calls FindResource to read
 * two boolean resources that decide which photo variant shows. FindResource searches the
 * parentValues field first and then application-level resources.
 */
namespace FentaNia
{
	using System;
	using System.Collections.Generic;
	using Xamarin.Forms;

	public partial class TabbedAgenda : global::Xamarin.Forms.ContentPage
	{
		private sealed partial class Day3ItemTemplateLoader
		{
			internal sealed class SpeakerTemplateLoader
			{
				/// <summary>
				/// Resource owners searched in array order, so earlier entries win over later ones
				/// and over application resources; when null, only application resources are
				/// consulted.
				/// </summary>
				internal object[] parentValues;
				internal TabbedAgenda root;

				public SpeakerTemplateLoader()
				{
				}

				/// <summary>
				/// Builds a new StackLayout on each call, so every templated item gets its own
				/// views. The bindings are relative paths, so they resolve against whatever binding
				/// context the list gives the layout.
				/// </summary>
				internal object LoadDataTemplate()
				{
					global::Xamarin.Forms.StackLayout layout = new global::Xamarin.Forms.StackLayout();
					layout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
					layout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
					layout.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);

					global::Xamarin.Forms.Image circleImage = new global::Xamarin.Forms.Image();
					circleImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("Speaker.PhotoUrl"));
					// The cast throws if the resource is not a bool, and FindResource throws if
					// the key is missing, so the key must be defined as a boolean. The two flags
					// are independent: both true shows both photos, and both false shows neither.
					circleImage.IsVisible = (bool)FindResource("SpeakerImageCircle");
					circleImage.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
					circleImage.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 100d);
					circleImage.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 100d);
					global::Xamarin.Forms.Shapes.EllipseGeometry clip = new global::Xamarin.Forms.Shapes.EllipseGeometry();
					// The centre (50,50) and radii of 50 are half of the 100x100 size request,
					// which gives a circle that fits the image exactly. Change these values
					// together with the size requests above.
					clip.SetValue(global::Xamarin.Forms.Shapes.EllipseGeometry.CenterProperty, new global::Xamarin.Forms.Point(50, 50));
					clip.SetValue(global::Xamarin.Forms.Shapes.EllipseGeometry.RadiusXProperty, 50d);
					clip.SetValue(global::Xamarin.Forms.Shapes.EllipseGeometry.RadiusYProperty, 50d);
					circleImage.SetValue(global::Xamarin.Forms.VisualElement.ClipProperty, clip);
					layout.Children.Add(circleImage);

					// Same bound photo without the clip; its visibility comes from its own flag
					// resource.
					global::Xamarin.Forms.Image squareImage = new global::Xamarin.Forms.Image();
					squareImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("Speaker.PhotoUrl"));
					squareImage.IsVisible = (bool)FindResource("SpeakerImageSquere");
					squareImage.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
					squareImage.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 100d);
					squareImage.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 100d);
					layout.Children.Add(squareImage);

					global::Xamarin.Forms.Label nameLabel = new global::Xamarin.Forms.Label();
					// The style class lets a style sheet supply the label's look instead of
					// setting it here.
					nameLabel.StyleClass = new global::System.Collections.Generic.List<System.String> {"SpeakerName",};
					nameLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
					nameLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Speaker.FullName"));
					layout.Children.Add(nameLabel);

					global::Xamarin.Forms.Label positionLabel = new global::Xamarin.Forms.Label();
					positionLabel.StyleClass = new global::System.Collections.Generic.List<System.String> {"SpeakerPosition",};
					positionLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
					positionLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Speaker.Position"));
					layout.Children.Add(positionLabel);

					return layout;
				}

				/// <summary>
				/// Scans parentValues and returns the first value from a VisualElement whose
				/// Resources contain the key, skipping entries that are not VisualElements, then
				/// tries Application.Current.Resources. For example, if the first entry lacks the
				/// key and the second has it, the second entry's value is returned.
				/// </summary>
				private object FindResource(string key)
				{
					if (parentValues != null)
					{
						foreach (object parent in parentValues)
						{
							if (parent is global::Xamarin.Forms.VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
							{
								return value;
							}
						}
					}
					if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out object applicationValue))
					{
						return applicationValue;
					}
					// Reaching this line means no searched scope defines the key, and the message
					// names that key.
					throw new KeyNotFoundException("StaticResource not found for key " + key);
				}
			}
		}
	}
}
