using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	public partial class MyCalendar : ContentPage
	{
		private DataTemplate CreateSpeakerTemplate ()
		{
			// Both image variants are built for every entry and share one photo binding. The
			// resource flags decide which is shown; if both are true, the photo appears twice.
			return new DataTemplate (() =>
			{
				var layout = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};

				var circleImage = new Image
				{
					IsVisible = GetBoolResource ("SpeakerImageCircle"),
					HorizontalOptions = LayoutOptions.Center,
					WidthRequest = 100d,
					HeightRequest = 100d,
					Clip = new EllipseGeometry
					{
						Center = new Point (50, 50),
						RadiusX = 50d,
						RadiusY = 50d
					}
				};
				circleImage.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
				layout.Children.Add (circleImage);

				var squareImage = new Image
				{
					IsVisible = GetBoolResource ("SpeakerImageSquere"),
					HorizontalOptions = LayoutOptions.Start,
					WidthRequest = 100d,
					HeightRequest = 100d
				};
				squareImage.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
				layout.Children.Add (squareImage);

				var nameLabel = new Label
				{
					StyleClass = new List<string> { "SpeakerName" },
					HorizontalOptions = LayoutOptions.Center
				};
				nameLabel.SetBinding (Label.TextProperty, "Speaker.FullName");
				layout.Children.Add (nameLabel);

				var positionLabel = new Label
				{
					StyleClass = new List<string> { "SpeakerPosition" },
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				positionLabel.SetBinding (Label.TextProperty, "Speaker.Position");
				layout.Children.Add (positionLabel);

				return layout;
			});
		}

		private bool GetBoolResource (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return (bool)value;
			// Falls back to the application-wide resources when the page has no entry for the key.
			// A missing key or a non-bool value throws here rather than defaulting.
			return (bool)Application.Current.Resources[key];
		}
	}
}
