/*
 * Builds the view for one speaker inside an agenda item: a horizontal stack with a round-clipped
 * photo, a square photo, a name label and a position label, each bound to a property under Speaker
 * of the inherited binding context. Two static resources decide which photo is visible. They are
 * resolved through a service provider that carries the new element, its layout and the chain in
 * parentValues. parentValues must be set before LoadDataTemplate runs, because Concat on a null
 * array throws.
 */
using System.Reflection;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
namespace FentaNia
{
	public partial class MyCalendar2 : ContentPage
	{
		private sealed partial class AgendaItemTemplateLoader
		{
			internal sealed class SpeakerTemplateLoader
			{
				/// <summary>
				/// Ancestors of the template, placed after the element and its layout so resource
				/// lookups can walk outward through them to find the keys.
				/// </summary>
				internal object[] parentValues;
				internal MyCalendar2 root;

				public SpeakerTemplateLoader ()
				{}

				/// <summary>
				/// Collects the services a markup extension asks for: the value target and
				/// references (always for IsVisibleProperty), a type resolver that maps the XAML
				/// prefixes to namespaces in this assembly, and a source position for error
				/// reports.
				/// </summary>
				static Xamarin.Forms.Xaml.Internals.XamlServiceProvider CreateServiceProvider (object[] parents, INameScope nameScope, int lineNumber, int linePosition)
				{
					var serviceProvider = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
					var valueTargetProvider = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (parents, VisualElement.IsVisibleProperty, nameScope);
					serviceProvider.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), valueTargetProvider);
					serviceProvider.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), valueTargetProvider);
					var namespaceResolver = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
					namespaceResolver.Add (string.Empty, "http://xamarin.com/schemas/2014/forms");
					namespaceResolver.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
					namespaceResolver.Add ("viewModels", "clr-namespace:FentaNia.ViewModels");
					namespaceResolver.Add ("resource", "clr-namespace:FentaNia.Resx");
					namespaceResolver.Add ("fontawesome", "clr-namespace:FontAwesome");
					namespaceResolver.Add ("utils", "clr-namespace:FentaNia.Utils");
					serviceProvider.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (namespaceResolver, typeof(AgendaItemTemplateLoader.SpeakerTemplateLoader).GetTypeInfo ().Assembly));
					serviceProvider.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (lineNumber, linePosition)));
					return serviceProvider;
				}

				internal object LoadDataTemplate ()
				{
					// An ellipse centred at (50, 50) with radii of 50 exactly covers the 100 by
					// 100 request, so the photo is clipped to a circle.
					var circleImage = new Image {
						HorizontalOptions = LayoutOptions.Center,
						WidthRequest = 100d,
						HeightRequest = 100d,
						Clip = new Xamarin.Forms.Shapes.EllipseGeometry {
							Center = new Point (50, 50),
							RadiusX = 50d,
							RadiusY = 50d
						}
					};
					var layout = new StackLayout {
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.StartAndExpand,
						VerticalOptions = LayoutOptions.CenterAndExpand
					};
					var nameScope = new NameScope ();
					// Both resource lookups below receive this scope, attached to the layout.
					NameScope.SetNameScope (layout, nameScope);
					// The binding extension is given no services here; the path resolves later
					// against whatever BindingContext the layout inherits.
					circleImage.SetBinding (Image.SourceProperty, ((IMarkupExtension<BindingBase>)new Xamarin.Forms.Xaml.BindingExtension { Path = "Speaker.PhotoUrl" }).ProvideValue (null));
					// The resource must hold a boolean, or the cast throws.
					circleImage.IsVisible = (bool)(new Xamarin.Forms.Xaml.StaticResourceExtension {
						Key = "SpeakerImageCircle"
					}).ProvideValue (CreateServiceProvider (new object [] { circleImage, layout, }.Concat (parentValues).ToArray (), nameScope, 204, 52));
					layout.Children.Add (circleImage);
					var squareImage = new Image {
						HorizontalOptions = LayoutOptions.Start,
						WidthRequest = 100d,
						HeightRequest = 100d
					};
					squareImage.SetBinding (Image.SourceProperty, ((IMarkupExtension<BindingBase>)new Xamarin.Forms.Xaml.BindingExtension { Path = "Speaker.PhotoUrl" }).ProvideValue (null));
					// This key is looked up independently of the circle key, so both photos, one
					// or neither may be shown.
					squareImage.IsVisible = (bool)(new Xamarin.Forms.Xaml.StaticResourceExtension {
						Key = "SpeakerImageSquere"
					}).ProvideValue (CreateServiceProvider (new object [] { squareImage, layout, }.Concat (parentValues).ToArray (), nameScope, 213, 52));
					layout.Children.Add (squareImage);
					var nameLabel = new Label {
						StyleClass = new List<string> {
							"SpeakerName"
						},
						HorizontalOptions = LayoutOptions.Center
					};
					nameLabel.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>)new Xamarin.Forms.Xaml.BindingExtension { Path = "Speaker.FullName" }).ProvideValue (null));
					layout.Children.Add (nameLabel);
					var positionLabel = new Label {
						StyleClass = new List<string> {
							"SpeakerPosition"
						},
						HorizontalOptions = LayoutOptions.CenterAndExpand
					};
					positionLabel.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>)new Xamarin.Forms.Xaml.BindingExtension { Path = "Speaker.Position" }).ProvideValue (null));
					layout.Children.Add (positionLabel);
					// The caller receives the layout, which already contains all four children.
					return layout;
				}
			}
		}
	}
}
