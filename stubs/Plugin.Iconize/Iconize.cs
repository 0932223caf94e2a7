// Stand-in for the Plugin.Iconize package: icon modules are registered in a list; icon text stays as its key (e.g. "fas-star").
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public interface IIconModule { }

    public static class Iconize
    {
        public static IList<IIconModule> Modules { get; } = new List<IIconModule>();

        public static ModuleWith With(IIconModule module)
        {
            if (!Modules.Contains(module))
                Modules.Add(module);
            return new ModuleWith();
        }
    }

    // Lets registrations be chained: Iconize.With(a).With(b).
    public class ModuleWith
    {
        public ModuleWith With(IIconModule module) => Iconize.With(module);
    }

    public class IconNavigationPage : NavigationPage
    {
        public IconNavigationPage(Page root) : base(root) { }
    }

    public class IconLabel : Label { }
}

namespace Plugin.Iconize.Fonts
{
    public class FontAwesomeSolidModule : IIconModule { }
    public class FontAwesomeRegularModule : IIconModule { }
    public class FontAwesomeBrandsModule : IIconModule { }
}
