using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace FentaNia.iOS
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("TabbedAgenda2.xaml")]
	public partial class TabbedAgenda2 : global::Xamarin.Forms.ContentPage
	{
#pragma warning disable 0169
		[GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent()
		{
		}
	}
}
