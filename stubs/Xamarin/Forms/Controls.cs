// Stand-in for Xamarin.Forms (pages, layouts and controls): elements keep their properties, children and events;
// nothing is drawn or laid out. The Send*/Notify* members are what the platform calls when the user touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class ResourceDictionary : Dictionary<string, object>
    {
    }

    public class Setter
    {
        public string Property { get; set; }

        public object Value { get; set; }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(object target)
        {
            foreach (var setter in Setters)
            {
                var property = target.GetType().GetProperty(setter.Property);
                property.SetValue(target, Xaml.XamlLoader.ConvertTo(setter.Value, property.PropertyType));
            }
        }
    }

    public class VisualElement : Element
    {
        private Style _style;

        public bool IsVisible { get; set; } = true;

        public double WidthRequest { get; set; } = -1;

        public double HeightRequest { get; set; } = -1;

        public double Width => -1;

        public double Height => -1;

        public double Rotation { get; set; }

        public Color BackgroundColor { get; set; } = Color.Default;

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Style Style
        {
            get { return _style; }
            set
            {
                _style = value;
                _style?.Apply(this);
            }
        }

        public void Layout(Rectangle bounds)
        {
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; }

        public LayoutOptions VerticalOptions { get; set; }

        public Thickness Margin { get; set; }

        public IList<GestureRecognizer> GestureRecognizers { get; } = new List<GestureRecognizer>();
    }

    public static class ViewExtensions
    {
        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            view.Rotation = rotation;
            return Task.FromResult(true);
        }
    }

    public class GestureRecognizer : Element
    {
    }

    public class TapGestureRecognizer : GestureRecognizer
    {
        public event EventHandler Tapped;

        public void SendTapped(View sender)
        {
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            Children = new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }

        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class StackLayout : Layout<View>
    {
        public double Spacing { get; set; } = 6;

        public StackOrientation Orientation { get; set; }
    }

    public class AbsoluteLayout : Layout<View>
    {
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class Grid : Layout<View>
    {
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        private View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { Content }.Where(c => c != null);
    }

    public class Frame : ContentView
    {
        public bool HasShadow { get; set; }

        public Color OutlineColor { get; set; }
    }

    public class Label : View
    {
        public string Text { get; set; }

        public FormattedString FormattedText { get; set; }

        public Color TextColor { get; set; } = Color.Default;

        public double FontSize { get; set; }

        public FontAttributes FontAttributes { get; set; }

        public TextAlignment HorizontalTextAlignment { get; set; }

        public TextAlignment VerticalTextAlignment { get; set; }

        public LineBreakMode LineBreakMode { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }

        public string Image { get; set; }

        public Color TextColor { get; set; } = Color.Default;

        public Color BorderColor { get; set; } = Color.Default;

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Entry : View
    {
        public string Text { get; set; }
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
    }

    public class BoxView : View
    {
    }

    public class ProgressBar : View
    {
    }

    public class DataTemplate
    {
        private readonly Func<object> _loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            _loadTemplate = loadTemplate;
        }

        public object CreateContent() => _loadTemplate();
    }

    public class Cell : Element
    {
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        private View _view;

        public View View
        {
            get { return _view; }
            set { _view = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { View }.Where(v => v != null);
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item)
        {
            Group = group;
            Item = item;
        }

        public object Group { get; }

        public object Item { get; }
    }

    public class ListView : View
    {
        private object _header;

        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public object SelectedItem { get; set; }

        public SeparatorVisibility SeparatorVisibility { get; set; }

        public Color SeparatorColor { get; set; }

        public int RowHeight { get; set; }

        public bool HasUnevenRows { get; set; }

        public object Header
        {
            get { return _header; }
            set { _header = value is Element element ? Adopt(element) : value; }
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public override IEnumerable<Element> LogicalChildren => new[] { Header as Element }.Where(h => h != null);

        public void NotifyRowTapped(int index)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, ItemsSource.Cast<object>().ElementAt(index)));
        }
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }

        public string Icon { get; set; }

        public ToolbarItemOrder Order { get; set; }

        public int Priority { get; set; }

        public event EventHandler Clicked;

        public void Activate()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Page : VisualElement
    {
        public Page()
        {
            ToolbarItems = new ElementCollection<ToolbarItem>(this);
        }

        public string Title { get; set; }

        public IList<ToolbarItem> ToolbarItems { get; }

        public bool IsAppeared { get; private set; }

        public override IEnumerable<Element> LogicalChildren => ToolbarItems;

        public async Task DisplayAlert(string title, string message, string cancel)
        {
            await Prompt.Ask($"alert: {title}: {message} [{cancel}]");
        }

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return await Prompt.Ask($"alert: {title}: {message} [{accept}] [{cancel}]") == accept;
        }

        public void SendAppearing()
        {
            IsAppeared = true;
            OnAppearing();
        }

        public void SendDisappearing()
        {
            IsAppeared = false;
            OnDisappearing();
        }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        private View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(new Element[] { Content }.Where(c => c != null));
    }

    public class TabbedPage : Page, IElementConfiguration<TabbedPage>
    {
        private Page _currentPage;

        public TabbedPage()
        {
            Children = new ElementCollection<Page>(this);
        }

        public IList<Page> Children { get; }

        public bool IsSwipePagingEnabled { get; set; } = true;

        public Page CurrentPage
        {
            get { return _currentPage ?? Children.FirstOrDefault(); }
            set
            {
                var old = CurrentPage;
                _currentPage = value;
                if (IsAppeared && old != value)
                {
                    old?.SendDisappearing();
                    value?.SendAppearing();
                }
            }
        }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(Children);

        public IPlatformElementConfiguration<T, TabbedPage> On<T>() where T : IConfigPlatform
        {
            return new PlatformElementConfiguration<T, TabbedPage>(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CurrentPage?.SendAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return CurrentPage?.SendBackButtonPressed() ?? false;
        }
    }

    public class NavigationPage : Page
    {
        public NavigationPage(Page root)
        {
            CurrentPage = Adopt(root);
        }

        public Page CurrentPage { get; }

        public override IEnumerable<Element> LogicalChildren => new[] { CurrentPage };

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CurrentPage.SendAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return CurrentPage.SendBackButtonPressed();
        }
    }

    public interface IConfigPlatform
    {
    }

    public interface IElementConfiguration<TElement> where TElement : Element
    {
        IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform;
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> where TPlatform : IConfigPlatform where TElement : Element
    {
        TElement Element { get; }
    }

    internal class PlatformElementConfiguration<TPlatform, TElement> : IPlatformElementConfiguration<TPlatform, TElement> where TPlatform : IConfigPlatform where TElement : Element
    {
        public PlatformElementConfiguration(TElement element)
        {
            Element = element;
        }

        public TElement Element { get; }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Android : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    using FormsElement = Xamarin.Forms.TabbedPage;

    public static class TabbedPage
    {
        public static IPlatformElementConfiguration<Android, FormsElement> DisableSwipePaging(this IPlatformElementConfiguration<Android, FormsElement> config)
        {
            config.Element.IsSwipePagingEnabled = false;
            return config;
        }

        public static IPlatformElementConfiguration<Android, FormsElement> EnableSwipePaging(this IPlatformElementConfiguration<Android, FormsElement> config)
        {
            config.Element.IsSwipePagingEnabled = true;
            return config;
        }
    }
}
