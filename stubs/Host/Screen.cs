// Stand-in for the phone's display: writes the visible views of a page as text, numbering each one that can be acted on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FentaNia.Host
{
    // One numbered thing on the screen and what the commands can do with it.
    sealed class Act
    {
        public string Label;
        public Element Element;
        public Action Click;
        public Action<string> Type, Pick, Search;
    }

    sealed class Screen
    {
        // Views made from CollectionView templates, kept per item as a renderer would.
        static readonly ConditionalWeakTable<ItemsView, ConditionalWeakTable<object, View>> itemViews =
            new ConditionalWeakTable<ItemsView, ConditionalWeakTable<object, View>>();

        static readonly MethodInfo getGroup = typeof(TemplatedItemsList<ItemsView<Cell>, Cell>).GetMethod("GetGroup",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
        static readonly MethodInfo cellTapped = typeof(Cell).GetMethod("OnTapped", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly StringBuilder text = new StringBuilder();
        readonly HashSet<Label> named = new HashSet<Label>();
        Element at; // the view being written
        public readonly List<Act> Acts = new List<Act>();

        public override string ToString() => text.ToString();

        public void Line(string indent, string s) => text.Append(indent).Append(s).Append('\n');

        string Num(Act act)
        {
            Acts.Add(act);
            return $"[{Acts.Count}] ";
        }

        void Numbered(string indent, string s, Act act)
        {
            act.Label = act.Label ?? s;
            act.Element = at;
            Line(indent, Num(act) + s + (at is VisualElement v && !v.IsEnabled ? " (disabled)" : ""));
        }

        public void Toolbar(IEnumerable<ToolbarItem> items)
        {
            var parts = items.Select(t => Num(new Act { Label = t.Text, Click = () => ((IMenuItemController)t).Activate() }) + t.Text).ToList();
            if (parts.Count > 0)
                Line("", "toolbar: " + string.Join("  ", parts));
        }

        // The app's icon-font glyphs by name.
        static readonly Dictionary<string, string> icons = Type.GetType("FontAwesome.FontAwesomeIcons, FentaNia")?.GetFields()
            .GroupBy(f => (string)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name) ?? new Dictionary<string, string>();

        public static string Flat(string s) => s == null ? "" : Regex.Replace(Regex.Replace(s, @"\s+", " ").Trim(), "[\uE000-\uF8FF]",
            m => "{" + (icons.TryGetValue(m.Value, out var name) ? name : $"{(int)m.Value[0]:x4}") + "}");
        static string StripTags(string s) => Flat(System.Net.WebUtility.HtmlDecode(Regex.Replace(s ?? "", "<[^>]*>", " ")));

        static string LabelText(Label l)
        {
            var s = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(sp => sp.Text)) : l.Text;
            return l.GetType().Name == "HtmlLabel" ? StripTags(s) : Flat(s);
        }

        static string Source(ImageSource s)
        {
            switch (s)
            {
                case FileImageSource f: return f.File;
                case UriImageSource u: return u.Uri?.ToString();
                case FontImageSource g: return string.Join(" ", (g.Glyph ?? "").Select(c => $"U+{(int)c:X4}"));
                case null: return null;
                default: return "(picture)";
            }
        }

        static object Prop(object o, string name) => o.GetType().GetProperty(name)?.GetValue(o);

        static TapGestureRecognizer Tap(Element e) => (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        // Clicking the view: its tap gesture, if it has one.
        static Action TapAction(Element e)
        {
            var tap = Tap(e);
            return tap == null ? null : (Action)(() => tap.SendTapped((View)e));
        }

        /// <summary>
        /// Only IsVisible is checked here, so a view with Opacity 0, no size, or scrolled out of
        /// view is still written and can still be acted on, unlike on a real screen.
        /// </summary>
        static bool Visible(Element e) => !(e is VisualElement v) || v.IsVisible;

        static IEnumerable<Element> Children(Element e)
        {
            var children = e.LogicalChildren.AsEnumerable();
            return e is Grid ? children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)) : children;
        }

        // The texts a row or tappable block shows, joined on one line.
        public static string Texts(Element e)
        {
            var parts = new List<string>();
            void Walk(Element x)
            {
                if (!Visible(x))
                    return;
                string s = null;
                switch (x)
                {
                    case Label l: s = LabelText(l); break;
                    case Button b: s = Flat(b.Text); break;
                    case Image i: s = Source(i.Source); break;
                    case Entry en: s = en.Text; break;
                    case WebView w: s = w.Source is UrlWebViewSource u ? u.Url : w.Source is HtmlWebViewSource h ? StripTags(h.Html) : null; break;
                    case ViewCell vc: Walk(vc.View); return;
                    case TextCell tc: s = Flat(tc.Text + " " + tc.Detail); break;
                }
                if (x.GetType().FullName == "Plugin.InputKit.Shared.Controls.CheckBox" || x.GetType().FullName == "Plugin.InputKit.Shared.Controls.RadioButton")
                    s = Prop(x, "Text") as string;
                else if (s == null)
                    foreach (var c in Children(x))
                        Walk(c);
                if (!string.IsNullOrEmpty(s))
                    parts.Add(s);
            }
            Walk(e);
            return string.Join(" | ", parts);
        }

        // inner: inside a row or tappable block, whose texts are already on its line; only what can be acted on is written.
        public void View(Element e, string indent, bool inner = false)
        {
            if (!Visible(e))
                return;
            at = e;
            var tap = TapAction(e);
            var typeName = e.GetType().FullName;
            if (typeName == "Plugin.InputKit.Shared.Controls.CheckBox" || typeName == "Plugin.InputKit.Shared.Controls.RadioButton")
            {
                var radio = typeName.EndsWith("RadioButton");
                var prop = e.GetType().GetProperty("IsChecked");
                Numbered(indent, $"{(radio ? "radio" : "checkbox")} \"{Prop(e, "Text")}\": {((bool)prop.GetValue(e) ? "on" : "off")}",
                    new Act { Label = Prop(e, "Text") as string, Click = tap ?? (() => prop.SetValue(e, radio || !(bool)prop.GetValue(e))) });
                return;
            }
            if (typeName == "Microcharts.Forms.ChartView")
            {
                if (!inner && Prop(Prop(e, "Chart") ?? new object(), "Entries") is IEnumerable entries)
                    Line(indent, "chart: " + string.Join(", ", entries.Cast<object>().Select(x => $"{Prop(x, "Label")}={Prop(x, "ValueLabel") ?? Prop(x, "Value")}")));
                return;
            }
            switch (e)
            {
                case Label l:
                    var s = LabelText(l);
                    if (tap != null)
                        Numbered(indent, $"label \"{s}\" (tap)", new Act { Label = s, Click = tap });
                    else if (!inner && s.Length > 0 && !named.Contains(l))
                        Line(indent, s);
                    return;
                case Image i:
                    if (tap != null)
                        Numbered(indent, $"image {Source(i.Source)} (tap)", new Act { Label = Source(i.Source), Click = tap });
                    else if (!inner)
                        Line(indent, "image " + Source(i.Source));
                    return;
                case Button b:
                    var caption = string.IsNullOrEmpty(b.Text) ? Source(b.ImageSource) : Flat(b.Text);
                    // A click here raises only Clicked: the Pressed and Released events that a
                    // touch raises on a real button never fire.
                    Numbered(indent, $"button \"{caption}\"", new Act { Label = caption, Click = ((IButtonController)b).SendClicked });
                    return;
                case SearchBar sb:
                    Numbered(indent, $"search \"{sb.Placeholder}\": {sb.Text}",
                        new Act { Label = sb.Placeholder, Type = t => sb.Text = t, Search = t => { sb.Text = t; ((ISearchBarController)sb).OnSearchButtonPressed(); } });
                    return;
                case Entry en:
                    Numbered(indent, $"entry \"{en.Placeholder}\"" + (en.IsPassword ? " (password)" : "") + ": "
                        + (en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text) + (en.IsReadOnly ? " (read-only)" : ""),
                        new Act { Label = en.Placeholder, Type = t => en.Text = t });
                    return;
                case Editor ed:
                    Numbered(indent, $"editor \"{ed.Placeholder}\": {Flat(ed.Text)}", new Act { Label = ed.Placeholder, Type = t => ed.Text = t });
                    return;
                case Switch sw:
                    Numbered(indent, $"switch \"{Beside(sw)}\": " + (sw.IsToggled ? "on" : "off"), new Act { Label = Beside(sw), Click = () => sw.IsToggled = !sw.IsToggled });
                    return;
                case CheckBox cb:
                    Numbered(indent, $"checkbox \"{Beside(cb)}\": " + (cb.IsChecked ? "on" : "off"), new Act { Label = Beside(cb), Click = () => cb.IsChecked = !cb.IsChecked });
                    return;
                case Picker p:
                    var options = (p.ItemsSource ?? p.Items.ToList()).Cast<object>().Select(o => p.ItemDisplayBinding == null ? o?.ToString() : Display(p, o)).ToList();
                    Numbered(indent, $"picker \"{p.Title}\": {(p.SelectedIndex >= 0 && p.SelectedIndex < options.Count ? options[p.SelectedIndex] : "")}  {{{string.Join(" | ", options.Count > 0 ? options : p.Items.ToList())}}}",
                        new Act
                        {
                            Label = p.Title,
                            Pick = o =>
                            {
                                var all = options.Count > 0 ? options : p.Items.ToList();
                                var index = all.FindIndex(x => string.Equals(x, o, StringComparison.OrdinalIgnoreCase));
                                p.SelectedIndex = index >= 0 ? index : throw new CommandError($"no option \"{o}\"");
                            }
                        });
                    return;
                case WebView w:
                    if (!inner)
                        Line(indent, "web: " + (w.Source is UrlWebViewSource u ? u.Url : w.Source is HtmlWebViewSource h ? StripTags(h.Html) : ""));
                    return;
                case ListView lv:
                    ListRows(lv, indent);
                    return;
                case TableView tv:
                    foreach (var section in tv.Root)
                    {
                        if (!string.IsNullOrEmpty(section.Title))
                            Line(indent, $"-- {section.Title} --");
                        foreach (var cell in section)
                            Row(cell, indent, () => cellTapped.Invoke(cell, null), tv);
                    }
                    return;
                case ItemsView iv:
                    Items(iv, indent);
                    return;
            }
            if (tap != null)
            {
                Numbered(indent, "tap: " + Texts(e), new Act { Click = tap });
                foreach (var c in Children(e))
                    View(c, indent + "    ", true);
                return;
            }
            foreach (var c in Children(e))
                View(c, indent, inner);
        }

        // A switch or check box is named by the label beside it in its row, which is then not written again.
        string Beside(View v)
        {
            var label = (v.Parent as Layout)?.LogicalChildren.OfType<Label>().FirstOrDefault(l => Visible(l) && LabelText(l).Length > 0
                && (v.Parent is StackLayout s ? s.Orientation == StackOrientation.Horizontal : v.Parent is Grid && Grid.GetRow(l) == Grid.GetRow(v)));
            if (label == null)
                return "";
            named.Add(label);
            return LabelText(label);
        }

        static string Display(Picker p, object item)
        {
            var probe = new Label { BindingContext = item };
            probe.SetBinding(Label.TextProperty, p.ItemDisplayBinding);
            var text = probe.Text;
            probe.RemoveBinding(Label.TextProperty); // frees the picker's binding for the next item
            return text;
        }

        void Header(object header, string indent)
        {
            if (header is View v)
                View(v, indent);
            else if (header != null)
                Line(indent, header.ToString());
        }

        void ListRows(ListView lv, string indent)
        {
            Header(lv.Header, indent);
            // Every row is written, including those a real list would have scrolled off the screen
            // and not yet made.
            var rows = lv.TemplatedItems;
            if (lv.IsGroupingEnabled)
                for (int g = 0; g < rows.Count; g++)
                {
                    var group = (TemplatedItemsList<ItemsView<Cell>, Cell>)getGroup.Invoke(rows, new object[] { g });
                    Line(indent, $"-- {Texts(group.HeaderContent)} --");
                    for (int i = 0; i < group.Count; i++)
                    {
                        int gi = g, ii = i;
                        var cell = group[i];
                        Row(cell, indent, () => lv.NotifyRowTapped(gi, ii, cell), lv);
                    }
                }
            else
                for (int i = 0; i < rows.Count; i++)
                {
                    int ii = i;
                    var cell = rows[i];
                    Row(cell, indent, () => lv.NotifyRowTapped(ii, cell), lv);
                }
            Header(lv.Footer, indent);
        }

        void Row(Cell cell, string indent, Action tapped, View list)
        {
            at = list;
            switch (cell)
            {
                case SwitchCell sc:
                    Numbered(indent, $"switch \"{sc.Text}\": {(sc.On ? "on" : "off")}", new Act { Label = sc.Text, Click = () => sc.On = !sc.On });
                    return;
                case EntryCell ec:
                    Numbered(indent, $"entry \"{ec.Label}\": {ec.Text}", new Act { Label = ec.Label, Type = t => ec.Text = t });
                    return;
                case ViewCell vc when vc.View != null:
                    if (!Visible(vc.View))
                        return;
                    var tap = TapAction(vc.View);
                    Numbered(indent, "row: " + Texts(vc.View), new Act { Label = Texts(vc.View), Click = () => { tapped(); tap?.Invoke(); } });
                    foreach (var c in Children(vc.View))
                        View(c, indent + "    ", true);
                    return;
                default:
                    Numbered(indent, "row: " + Texts(cell), new Act { Label = Texts(cell), Click = tapped });
                    return;
            }
        }

        void Items(ItemsView iv, string indent)
        {
            if (iv is StructuredItemsView siv)
                Header(siv.Header, indent);
            // As with lists, every item in the source is given a view and written, not just those
            // that fit on the screen.
            var source = iv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (source.Count == 0)
                Header(iv.EmptyView, indent);
            if (iv is GroupableItemsView gv && gv.IsGrouped)
                foreach (var group in source)
                {
                    Line(indent, "-- " + (gv.GroupHeaderTemplate == null ? group?.ToString() : Texts(ItemView(iv, gv.GroupHeaderTemplate, group))) + " --");
                    foreach (var item in (IEnumerable)group)
                        Item(iv, item, indent);
                }
            else
                foreach (var item in source)
                    Item(iv, item, indent);
            if (iv is StructuredItemsView fv)
                Header(fv.Footer, indent);
        }

        void Item(ItemsView iv, object item, string indent)
        {
            var view = ItemView(iv, iv.ItemTemplate, item);
            if (!Visible(view))
                return;
            var tap = TapAction(view);
            at = iv;
            Numbered(indent, "item: " + Texts(view), new Act
            {
                Label = Texts(view),
                Click = () =>
                {
                    if (iv is SelectableItemsView sv && sv.SelectionMode == SelectionMode.Single)
                        sv.SelectedItem = item;
                    else if (iv is SelectableItemsView mv && mv.SelectionMode == SelectionMode.Multiple)
                    {
                        if (!mv.SelectedItems.Remove(item))
                            mv.SelectedItems.Add(item);
                    }
                    tap?.Invoke();
                }
            });
            foreach (var c in Children(view))
                View(c, indent + "    ", true);
        }

        static View ItemView(ItemsView iv, DataTemplate template, object item)
        {
            var views = itemViews.GetOrCreateValue(iv);
            if (item != null && views.TryGetValue(item, out var made))
                return made;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, iv);
            var view = template == null ? new Label { Text = item?.ToString() } : (View)template.CreateContent();
            view.BindingContext = item;
            iv.AddLogicalChild(view);
            if (item != null)
                views.Add(item, view);
            return view;
        }
    }
}
