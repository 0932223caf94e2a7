/*
 * Builds the item template for a speaker list. Each item becomes a vertical stack with two photo
 * images bound to the same speaker photo URL, one clipped to a circle and one square, followed by
 * name and company labels. Two resource flags decide which photo shape shows, and FindResource
 * looks them up for each new item.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	public partial class MyCalendar : ContentPage
	{
		private DataTemplate CreateSpeakerTemplate ()
		{
			return new DataTemplate (() =>
			{
				var layout = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};

				var circleImage = new Image ();
				circleImage.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
				// The flag is read each time the template creates an item, not bound. A value that
				// is not a bool makes the cast throw.
				circleImage.IsVisible = (bool)FindResource ("SpeakerImageCircle");
				circleImage.HorizontalOptions = LayoutOptions.Start;
				circleImage.WidthRequest = 100d;
				circleImage.HeightRequest = 100d;
				// A center of (50, 50) and radii of 50 match the 100x100 size request, so the clip
				// is the circle inscribed in the image bounds.
				circleImage.Clip = new EllipseGeometry
				{
					Center = new Point (50, 50),
					RadiusX = 50d,
					RadiusY = 50d
				};
				layout.Children.Add (circleImage);

				var squareImage = new Image ();
				squareImage.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
				squareImage.IsVisible = (bool)FindResource ("SpeakerImageSquere");
				squareImage.HorizontalOptions = LayoutOptions.Start;
				squareImage.WidthRequest = 100d;
				squareImage.HeightRequest = 100d;
				layout.Children.Add (squareImage);

				var nameLabel = new Label
				{
					StyleClass = new List<string> { "SpeakerName" },
					HorizontalOptions = LayoutOptions.StartAndExpand
				};
				nameLabel.SetBinding (Label.TextProperty, "Speaker.FullName");
				layout.Children.Add (nameLabel);

				var companyLabel = new Label
				{
					StyleClass = new List<string> { "SpeakerCompany" },
					HorizontalOptions = LayoutOptions.StartAndExpand,
					FontSize = 10d,
					FontAttributes = FontAttributes.None
				};
				companyLabel.SetBinding (Label.TextProperty, "Speaker.Company");
				layout.Children.Add (companyLabel);

				return layout;
			});
		}

		/// <summary>
		/// Page resources are checked before application resources, so a page key hides an
		/// application key with the same name. A key found in neither throws instead of returning
		/// null.
		/// </summary>
		private object FindResource (string key)
		{
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			throw new KeyNotFoundException ($"StaticResource not found for key {key}");
		}
	}
}
