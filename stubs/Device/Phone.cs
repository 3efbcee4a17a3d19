// Stand-in for the phone that runs the app: installs the head's manifest, starts MainActivity as Android does,
// shows the screen as text and takes one typed touch a line. A line answers the app's open question, if any.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Talnodex.Sigma.Droid;
using Talnodex.Sigma.Renderers.AdMob;
using Talnodex.Sigma.Renderers.View;
using Telerik.XamarinForms.DataControls;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace Device
{
    public class Phone
    {
        private readonly MainLoop _loop = new MainLoop();
        private readonly StringBuilder _output = new StringBuilder();

        public Phone(bool echo)
        {
            Console.SetOut(new TeeWriter(_output, echo ? Console.Out : TextWriter.Null));
        }

        // Everything the phone has printed since it was switched on: toasts, intents, questions and screens.
        public string Output => _output.ToString();

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        public string Start()
        {
            _loop.Run(() =>
            {
                Prompt.Answer(null);
                while (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(false);
                Android.App.Application.Install(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
                new MainActivity().PerformCreate(null);
                Application.Current.MainPage.SendAppearing();
            }, Timeout);
            return PrintScreen();
        }

        public string Type(string line)
        {
            Console.WriteLine($"> {line}");
            _loop.Run(() =>
            {
                if (Prompt.IsAsking)
                    Prompt.Answer(line);
                else
                    Touch(line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
            }, Timeout);
            return PrintScreen();
        }

        private static NavigationPage Navigation => (NavigationPage)Application.Current.MainPage;

        private static TabbedPage Tabs => (TabbedPage)Navigation.CurrentPage;

        private static Page Popup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        private static void Touch(string[] words)
        {
            if (words.Length == 0)
                return;
            var index = words.Length > 1 && int.TryParse(words[1], out var n) ? n - 1 : -1;
            switch (words[0])
            {
                case "tap":
                    Tap(Find(string.Join(" ", words.Skip(1))));
                    break;
                case "text":
                    ((Entry)Find(words[1])).Text = words.Length > 2 ? words[2] : string.Empty;
                    break;
                case "tab":
                    Tabs.CurrentPage = Tabs.Children[index];
                    break;
                case "swipe":
                    Visible(Tabs.CurrentPage).OfType<RadListView>().First().SwipeItem(index, 150);
                    break;
                case "move":
                    Visible(Tabs.CurrentPage).OfType<RadListView>().First().ReorderItem(index, int.Parse(words[2]) - 1);
                    break;
                case "row":
                    Visible(Tabs.CurrentPage).OfType<ListView>().First().NotifyRowTapped(index);
                    break;
                case "info":
                    var list = Visible(Tabs.CurrentPage).OfType<ListView>().First();
                    var row = Row(list.ItemTemplate, list.ItemsSource.Cast<object>().ElementAt(index));
                    var icon = Visible(row).OfType<View>().First(v => v.GestureRecognizers.Count > 0);
                    icon.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(icon);
                    break;
                case "back":
                    if (Popup != null && !Popup.SendBackButtonPressed())
                        PopupNavigation.Instance.PopAsync();
                    else if (Popup == null && !Navigation.SendBackButtonPressed())
                        Console.WriteLine("(the app goes to the background)");
                    break;
                default:
                    Console.WriteLine($"unknown touch: {string.Join(" ", words)}");
                    break;
            }
        }

        // An x:Name on the screen (the open popup first), else a toolbar item or button with that text.
        private static object Find(string name)
        {
            foreach (var page in new[] { Popup, Tabs.CurrentPage }.Where(p => p != null))
            {
                var named = page.FindByName<object>(name)
                            ?? page.ToolbarItems.FirstOrDefault(t => t.Text == name)
                            ?? (object)Visible(page).OfType<Button>().FirstOrDefault(b => b.Text == name);
                if (named != null)
                    return named;
                if (page == Popup)
                    break;
            }
            throw new ArgumentException($"nothing to touch named '{name}'");
        }

        private static void Tap(object target)
        {
            switch (target)
            {
                case ToolbarItem item:
                    item.Activate();
                    break;
                case Button button:
                    button.SendClicked();
                    break;
                case FloatingActionButtonView fab:
                    fab.SendClicked();
                    break;
                case Element element:
                    Tap(Visible(element).First(e => e is Button || e is FloatingActionButtonView));
                    break;
            }
        }

        private static Element Row(DataTemplate template, object item)
        {
            var cell = (Element)template.CreateContent();
            cell.BindingContext = item;
            return cell;
        }

        // The element and its visible descendants, the drawer's content only while it is open.
        private static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            var children = element is RadSideDrawer drawer && !drawer.IsOpen ? new[] { drawer.MainContent } : element.LogicalChildren;
            foreach (var descendant in children.SelectMany(Visible))
                yield return descendant;
        }

        private string PrintScreen()
        {
            var screen = new StringBuilder();
            screen.AppendLine($"== {Tabs.Title} ==");
            screen.AppendLine("tabs: " + string.Join("  ", Tabs.Children.Select(p => p == Tabs.CurrentPage ? $"[{p.Title}]" : p.Title)));
            screen.AppendLine("toolbar: " + string.Join(" | ", Tabs.CurrentPage.ToolbarItems.Select(t => t.Text)));
            DrawTree(Tabs.CurrentPage, Tabs.CurrentPage, screen, "  ");
            if (Popup != null)
            {
                screen.AppendLine("-- popup --");
                DrawTree(Popup, Popup, screen, "  ");
            }
            Console.Write(screen);
            return screen.ToString();
        }

        // A horizontal row of labels and icons is one line; a list shows its rows made from the template.
        private static void DrawTree(Element page, Element e, StringBuilder screen, string indent)
        {
            if (e is VisualElement visual && !visual.IsVisible)
                return;
            var inline = e is StackLayout stack && stack.Orientation == StackOrientation.Horizontal && stack.Children.All(c => c is Label || c is IconView)
                ? string.Join("", stack.Children.Select(c => c is IconView icon ? $"({icon.Source})" : Describe(c)))
                : null;
            var line = inline ?? (e is FloatingActionButtonView ? $"({page.NameScope.First(n => n.Value == e).Key})" : Describe(e));
            if (!string.IsNullOrEmpty(line))
                screen.AppendLine(indent + line);
            if (inline != null)
                return;
            var list = e as ListView;
            var radList = e as RadListView;
            var i = 0;
            foreach (var item in list?.ItemsSource ?? radList?.ItemsSource ?? new object[0])
            {
                var row = Row(list?.ItemTemplate ?? radList.ItemTemplate, item);
                var texts = Visible(row).OfType<Label>().Select(Describe).Where(t => !string.IsNullOrEmpty(t));
                screen.AppendLine($"{indent}{++i}. {string.Join(" | ", texts)}");
            }
            if (e is RadSideDrawer drawer)
            {
                DrawTree(page, drawer.MainContent, screen, indent);
                if (drawer.IsOpen)
                {
                    screen.AppendLine(indent + "-- drawer --");
                    DrawTree(page, drawer.DrawerContent, screen, indent);
                }
                return;
            }
            foreach (var child in e.LogicalChildren)
                DrawTree(page, child, screen, indent);
        }

        private static string Describe(Element e)
        {
            switch (e)
            {
                case Label label:
                    return label.FormattedText?.ToString() ?? label.Text;
                case Button button when !string.IsNullOrEmpty(button.Text):
                    return $"[{button.Text}]";
                case Entry entry:
                    return $"<{entry.Text}>";
                case ExtendedProgressBar bar:
                    return bar.Indeterminate ? bar.Title : $"{bar.Title} {bar.CurrentValue}/{bar.MaxValue}";
                case ActivityIndicator busy when busy.IsRunning:
                    return "(busy)";
                case AdMobView _:
                    return "[ad banner]";
                default:
                    return null;
            }
        }
    }

    internal class TeeWriter : TextWriter
    {
        private readonly StringBuilder _log;
        private readonly TextWriter _echo;

        public TeeWriter(StringBuilder log, TextWriter echo)
        {
            _log = log;
            _echo = echo;
        }

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (_log)
                _log.Append(value);
            _echo.Write(value);
        }

        public override void Write(string value)
        {
            lock (_log)
                _log.Append(value);
            _echo.Write(value);
        }
    }
}
