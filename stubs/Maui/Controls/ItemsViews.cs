// Stand-in for Microsoft.Maui.Controls items views (ItemsView, CollectionView, CarouselView) and their layouts.
// Items are not realized (nothing is drawn); the views hold their sources and templates and raise their events on request.
using System.Collections;
using System.Windows.Input;

namespace Microsoft.Maui.Controls
{
    public enum ItemsLayoutOrientation { Vertical, Horizontal }
    public enum ItemSizingStrategy { MeasureAllItems, MeasureFirstItem }
    public enum SelectionMode { None, Single, Multiple }

    public interface IItemsLayout { }

    public abstract class ItemsLayout : BindableObject, IItemsLayout
    {
        protected ItemsLayout(ItemsLayoutOrientation orientation) { Orientation = orientation; }
        public ItemsLayoutOrientation Orientation { get; }
    }

    public class LinearItemsLayout : ItemsLayout
    {
        public LinearItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { }
        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
        public double ItemSpacing { get; set; }
    }

    public class GridItemsLayout : ItemsLayout
    {
        public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { }
        public GridItemsLayout(int span, ItemsLayoutOrientation orientation) : base(orientation) { Span = span; }
        public int Span { get; set; } = 1;
        public double VerticalItemSpacing { get; set; }
        public double HorizontalItemSpacing { get; set; }
    }

    public class ItemsViewScrolledEventArgs : EventArgs
    {
        public double HorizontalDelta { get; set; }
        public double VerticalDelta { get; set; }
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }
        public int FirstVisibleItemIndex { get; set; }
        public int CenterItemIndex { get; set; }
        public int LastVisibleItemIndex { get; set; }
    }

    public class ScrollToRequestEventArgs : EventArgs
    {
        public ScrollToRequestEventArgs(int index, object item, ScrollToPosition position) { Index = index; Item = item; ScrollToPosition = position; }
        public int Index { get; }
        public object Item { get; }
        public ScrollToPosition ScrollToPosition { get; }
    }

    public abstract class ItemsView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView));
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(object), typeof(ItemsView));
        public static readonly BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create(nameof(RemainingItemsThreshold), typeof(int), typeof(ItemsView), -1);
        public static readonly BindableProperty RemainingItemsThresholdReachedCommandProperty = BindableProperty.Create(nameof(RemainingItemsThresholdReachedCommand), typeof(ICommand), typeof(ItemsView));
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object EmptyView { get => GetValue(EmptyViewProperty); set => SetValue(EmptyViewProperty, value); }
        public int RemainingItemsThreshold { get => (int)GetValue(RemainingItemsThresholdProperty); set => SetValue(RemainingItemsThresholdProperty, value); }
        public ICommand RemainingItemsThresholdReachedCommand { get => (ICommand)GetValue(RemainingItemsThresholdReachedCommandProperty); set => SetValue(RemainingItemsThresholdReachedCommandProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }

        public event EventHandler<ItemsViewScrolledEventArgs> Scrolled;
        public event EventHandler<ScrollToRequestEventArgs> ScrollToRequested;
        public event EventHandler RemainingItemsThresholdReached;

        public void ScrollTo(int index, int groupIndex = -1, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true)
            => ScrollToCore(index, ItemsSource?.Cast<object>().ElementAtOrDefault(index), position);

        public void ScrollTo(object item, object group = null, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true)
            => ScrollToCore(ItemsSource?.Cast<object>().ToList().IndexOf(item) ?? -1, item, position);

        void ScrollToCore(int index, object item, ScrollToPosition position)
        {
            ScrollToRequested?.Invoke(this, new ScrollToRequestEventArgs(index, item, position));
            // MAUI reports the range the platform actually shows after scrolling. Here the first,
            // center and last visible indexes are all set to the target index, and offsets and
            // deltas stay 0, so ScrollTo(7) reports 7, 7, 7.
            SendScrolled(new ItemsViewScrolledEventArgs { FirstVisibleItemIndex = Math.Max(index, 0), CenterItemIndex = Math.Max(index, 0), LastVisibleItemIndex = Math.Max(index, 0) });
        }

        /// <summary>The list was scrolled (by the user): raises Scrolled and, near the end, the remaining-items threshold.</summary>
        public void SendScrolled(ItemsViewScrolledEventArgs e)
        {
            Scrolled?.Invoke(this, e);
            int count = ItemsSource?.Cast<object>().Count() ?? 0;
            // With 10 items, threshold 2 and last visible index 7, 10 - 1 - 7 = 2 is not above 2,
            // so both the event and the command fire. The default -1 turns the check off, and each
            // call made here, including those from ScrollTo, checks again.
            if (RemainingItemsThreshold >= 0 && count - 1 - e.LastVisibleItemIndex <= RemainingItemsThreshold)
            {
                RemainingItemsThresholdReached?.Invoke(this, EventArgs.Empty);
                if (RemainingItemsThresholdReachedCommand?.CanExecute(null) == true) RemainingItemsThresholdReachedCommand.Execute(null);
            }
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> previous, IReadOnlyList<object> current) { PreviousSelection = previous; CurrentSelection = current; }
        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }

    public class CollectionView : ItemsView
    {
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create(nameof(ItemsLayout), typeof(IItemsLayout), typeof(CollectionView), LinearItemsLayout.Vertical);
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(CollectionView));
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(CollectionView));
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(CollectionView));
        public static readonly BindableProperty ItemSizingStrategyProperty = BindableProperty.Create(nameof(ItemSizingStrategy), typeof(ItemSizingStrategy), typeof(CollectionView), ItemSizingStrategy.MeasureAllItems);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(CollectionView), SelectionMode.None);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CollectionView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CollectionView)b).SelectionChanged?.Invoke(b, new SelectionChangedEventArgs(o == null ? Array.Empty<object>() : new[] { o }, n == null ? Array.Empty<object>() : new[] { n })));

        public IItemsLayout ItemsLayout { get => (IItemsLayout)GetValue(ItemsLayoutProperty); set => SetValue(ItemsLayoutProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public ItemSizingStrategy ItemSizingStrategy { get => (ItemSizingStrategy)GetValue(ItemSizingStrategyProperty); set => SetValue(ItemSizingStrategyProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }

    public class CarouselView : ItemsView
    {
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay);
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(CarouselView), null, BindingMode.TwoWay);
        public static readonly BindableProperty LoopProperty = BindableProperty.Create(nameof(Loop), typeof(bool), typeof(CarouselView), true);

        /// <summary>
        /// Position and CurrentItem are separate stored values here, and neither changes when the
        /// other is set, unlike MAUI, which keeps them in step.
        /// </summary>
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public bool Loop { get => (bool)GetValue(LoopProperty); set => SetValue(LoopProperty, value); }
    }
}
