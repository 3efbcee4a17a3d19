// Stand-in for Telerik UI for Xamarin (RadListView, RadSideDrawer): items keep their templates and styles; nothing
// is drawn. ReorderItem and SwipeItem are what the platform does on a long-click drag and a swipe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
    public enum BorderLocation { None, Left, Top, Right, Bottom, All }

    public class ListViewItemStyle
    {
        public Color BackgroundColor { get; set; }

        public double BorderWidth { get; set; }

        public BorderLocation BorderLocation { get; set; }

        public Color BorderColor { get; set; }
    }

    public class ListViewTemplateCell : ViewCell
    {
    }

    public class ItemSwipeStartingEventArgs : EventArgs
    {
        public object Item { get; set; }
    }

    public class ItemSwipeCompletedEventArgs : EventArgs
    {
        public object Item { get; set; }

        public double Offset { get; set; }
    }
}

namespace Telerik.XamarinForms.DataControls
{
    public class RadListView : View
    {
        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public bool IsItemsReorderEnabled { get; set; }

        public bool IsItemSwipeEnabled { get; set; }

        public ListViewItemStyle ItemStyle { get; set; }

        public ListViewItemStyle SelectedItemStyle { get; set; }

        public ListViewItemStyle PressedItemStyle { get; set; }

        public event EventHandler<ItemSwipeStartingEventArgs> ItemSwipeStarting;

        public event EventHandler<ItemSwipeCompletedEventArgs> ItemSwipeCompleted;

        public void EndItemSwipe()
        {
        }

        public void ReorderItem(int from, int to)
        {
            if (!IsItemsReorderEnabled)
                return;
            var items = (IList)ItemsSource;
            var item = items[from];
            items.RemoveAt(from);
            items.Insert(to, item);
        }

        public void SwipeItem(int index, double offset)
        {
            if (!IsItemSwipeEnabled)
                return;
            var item = ItemsSource.Cast<object>().ElementAt(index);
            ItemSwipeStarting?.Invoke(this, new ItemSwipeStartingEventArgs { Item = item });
            ItemSwipeCompleted?.Invoke(this, new ItemSwipeCompletedEventArgs { Item = item, Offset = offset });
        }
    }
}

namespace Telerik.XamarinForms.Primitives
{
    public enum SideDrawerLocation { Left, Top, Right, Bottom }

    public enum SideDrawerTransitionType { SlideInOnTop, Push, Reveal, ReverseSlideOut, ScaleUp, SlideAlong }

    public class RadSideDrawer : View
    {
        private View _mainContent;
        private View _drawerContent;

        public SideDrawerLocation DrawerLocation { get; set; }

        public SideDrawerTransitionType DrawerTransitionType { get; set; }

        public double DrawerLength { get; set; }

        public bool IsOpen { get; set; }

        public View MainContent
        {
            get { return _mainContent; }
            set { _mainContent = Adopt(value); }
        }

        public View DrawerContent
        {
            get { return _drawerContent; }
            set { _drawerContent = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { MainContent, DrawerContent }.Where(c => c != null);
    }
}
