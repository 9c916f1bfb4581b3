// Stand-in for Microsoft.Maui.Controls.Shell: items from XAML, CurrentItem/CurrentPage, a page stack per section,
// GoToAsync over shell-item routes (//A/B), registered routes (Routing), queries and parameters set through [QueryProperty].
using System.Reflection;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public enum FlyoutBehavior { Disabled, Flyout, Locked }
    public enum FlyoutDisplayOptions { AsSingleItem, AsMultipleItems }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class QueryPropertyAttribute : Attribute
    {
        public QueryPropertyAttribute(string name, string queryId) { Name = name; QueryId = queryId; }
        public string Name { get; }
        public string QueryId { get; }
    }

    public static class Routing
    {
        static readonly Dictionary<string, Type> routes = new();

        public static void RegisterRoute(string route, Type type) { lock (routes) routes[route] = type; }
        public static void UnRegisterRoute(string route) { lock (routes) routes.Remove(route); }

        /// <summary>Creates the page registered for a route through the running app's services.</summary>
        internal static Page CreatePage(string route)
        {
            Type type;
            lock (routes) if (!routes.TryGetValue(route, out type)) return null;
            var services = Maui.Hosting.MauiApp.Current?.Services;
            return (Page)(services == null ? Activator.CreateInstance(type) : services.GetService(type) ?? ActivatorUtilities.CreateInstance(services, type));
        }
    }

    public class ShellNavigationState
    {
        public ShellNavigationState() { }
        public ShellNavigationState(string location) { Location = new Uri(location ?? "", UriKind.RelativeOrAbsolute); }
        public ShellNavigationState(Uri location) { Location = location; }
        public Uri Location { get; set; }
        public static implicit operator ShellNavigationState(string value) => new(value);
        public static implicit operator ShellNavigationState(Uri uri) => new(uri);
        public override string ToString() => Location?.OriginalString;
    }

    public class BaseShellItem : NavigableElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(BaseShellItem));
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(BaseShellItem));
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(BaseShellItem), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(BaseShellItem), true);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public string Route { get; set; }
        public ImageSource FlyoutIcon { get; set; }
        public bool FlyoutItemIsVisible { get; set; } = true;
    }

    public class ShellGroupItem : BaseShellItem
    {
        public FlyoutDisplayOptions FlyoutDisplayOptions { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class ShellContent : BaseShellItem
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(object), typeof(ShellContent));
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(ShellContent));

        Page page;

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

        /// <summary>The page shown for this content, created from ContentTemplate the first time it is needed.</summary>
        internal Page Page
        {
            get
            {
                if (page != null) return page;
                page = Content as Page ?? ContentTemplate?.CreateContent() as Page;
                if (page != null) AddLogicalChild(page);
                return page;
            }
        }

        public static implicit operator ShellContent(TemplatedPage page) => new() { Content = page, Route = page.GetType().Name };
    }

    public interface IShellSectionController
    {
        Page PresentedPage { get; }
    }

    [ContentProperty(nameof(Items))]
    public class ShellSection : ShellGroupItem, IShellSectionController
    {
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellContent), typeof(ShellSection));
        readonly NavigationStackImpl stack;

        public ShellSection()
        {
            Items = new ElementList<ShellContent>(this);
            stack = new NavigationStackImpl(this, () => CurrentItem?.Page);
            Navigation = stack;
        }

        public IList<ShellContent> Items { get; }
        public ShellContent CurrentItem
        {
            get => (ShellContent)GetValue(CurrentItemProperty) ?? Items.FirstOrDefault(i => i.IsVisible) ?? Items.FirstOrDefault();
            set => SetValue(CurrentItemProperty, value);
        }
        public IReadOnlyList<Page> Stack => stack.NavigationStack;
        public Page PresentedPage => stack.Top;
        internal NavigationStackImpl NavigationStack => stack;

        public static implicit operator ShellSection(ShellContent shellContent)
        {
            var section = new ShellSection { Route = shellContent.Route + "_section", Title = shellContent.Title };
            section.Items.Add(shellContent);
            return section;
        }

        public static implicit operator ShellSection(TemplatedPage page) => (ShellContent)page;
    }

    public class Tab : ShellSection { }

    [ContentProperty(nameof(Items))]
    public class ShellItem : ShellGroupItem
    {
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellSection), typeof(ShellItem));

        public ShellItem() { Items = new ElementList<ShellSection>(this); }

        public IList<ShellSection> Items { get; }
        public ShellSection CurrentItem
        {
            get => (ShellSection)GetValue(CurrentItemProperty) ?? Items.FirstOrDefault(i => i.IsVisible) ?? Items.FirstOrDefault();
            set => SetValue(CurrentItemProperty, value);
        }

        public static implicit operator ShellItem(ShellSection shellSection)
        {
            var item = new ShellItem { Route = shellSection.Route + "_item", Title = shellSection.Title };
            item.Items.Add(shellSection);
            return item;
        }

        public static implicit operator ShellItem(ShellContent shellContent) => (ShellSection)shellContent;
        public static implicit operator ShellItem(TemplatedPage page) => (ShellSection)(ShellContent)page;
        public static implicit operator ShellItem(MenuItem menuItem) => new MenuShellItem(menuItem);
    }

    public class FlyoutItem : ShellItem { }
    public class TabBar : ShellItem { }

    public sealed class MenuShellItem : ShellItem
    {
        internal MenuShellItem(MenuItem menuItem) { MenuItem = menuItem; AddLogicalChild(menuItem); }
        public MenuItem MenuItem { get; }
    }

    public class BackButtonBehavior : BindableObject
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(BackButtonBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(BackButtonBehavior));
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(BackButtonBehavior), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(BackButtonBehavior), true);
        public static readonly BindableProperty TextOverrideProperty = BindableProperty.Create(nameof(TextOverride), typeof(string), typeof(BackButtonBehavior));
        public static readonly BindableProperty IconOverrideProperty = BindableProperty.Create(nameof(IconOverride), typeof(ImageSource), typeof(BackButtonBehavior));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public string TextOverride { get => (string)GetValue(TextOverrideProperty); set => SetValue(TextOverrideProperty, value); }
        public ImageSource IconOverride { get => (ImageSource)GetValue(IconOverrideProperty); set => SetValue(IconOverrideProperty, value); }
    }

    public class ShellNavigatedEventArgs : EventArgs
    {
        public ShellNavigatedEventArgs(ShellNavigationState previous, ShellNavigationState current) { Previous = previous; Current = current; }
        public ShellNavigationState Previous { get; }
        public ShellNavigationState Current { get; }
    }

    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        static Shell lastCreated;

        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellItem), typeof(Shell),
            propertyChanged: (b, o, n) => ((Shell)b).SectionChanged(((ShellItem)o)?.CurrentItem?.PresentedPage));
        public static readonly BindableProperty FlyoutIsPresentedProperty = BindableProperty.Create(nameof(FlyoutIsPresented), typeof(bool), typeof(Shell), false, BindingMode.TwoWay);
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.CreateAttached(nameof(FlyoutBehavior), typeof(FlyoutBehavior), typeof(Shell), FlyoutBehavior.Flyout);
        public static readonly BindableProperty FlyoutBackgroundColorProperty = BindableProperty.Create(nameof(FlyoutBackgroundColor), typeof(Color), typeof(Shell));
        public static readonly BindableProperty FlyoutHeaderProperty = BindableProperty.Create(nameof(FlyoutHeader), typeof(object), typeof(Shell),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild(o as Element, n as Element));
        public static readonly BindableProperty FlyoutFooterProperty = BindableProperty.Create(nameof(FlyoutFooter), typeof(object), typeof(Shell),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild(o as Element, n as Element));
        public static readonly BindableProperty FlyoutHeaderTemplateProperty = BindableProperty.Create(nameof(FlyoutHeaderTemplate), typeof(DataTemplate), typeof(Shell));
        public static readonly BindableProperty FlyoutFooterTemplateProperty = BindableProperty.Create(nameof(FlyoutFooterTemplate), typeof(DataTemplate), typeof(Shell));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached(nameof(ItemTemplate), typeof(DataTemplate), typeof(Shell));
        public static readonly BindableProperty MenuItemTemplateProperty = BindableProperty.CreateAttached(nameof(MenuItemTemplate), typeof(DataTemplate), typeof(Shell));
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(Shell),
            propertyChanged: (b, o, n) => (b as Element)?.ReplaceChild((Element)o, (Element)n));
        public static new readonly BindableProperty BackgroundColorProperty = BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(Shell));
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.CreateAttached("NavBarIsVisible", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty NavBarHasShadowProperty = BindableProperty.CreateAttached("NavBarHasShadow", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty TabBarIsVisibleProperty = BindableProperty.CreateAttached("TabBarIsVisible", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty BackButtonBehaviorProperty = BindableProperty.CreateAttached("BackButtonBehavior", typeof(BackButtonBehavior), typeof(Shell),
            propertyChanged: (b, _, n) =>
            {
                if (n is not BackButtonBehavior behavior) return;
                SetInheritedBindingContext(behavior, b.BindingContext);
                b.BindingContextChanged += (_, _) => SetInheritedBindingContext(behavior, b.BindingContext);
            });

        public Shell()
        {
            Items = new ElementList<ShellItem>(this);
            lastCreated = this;
        }

        /// <summary>The shell the app shows (its main page); a shell not shown yet stands in when none is.</summary>
        public static Shell Current => Application.Current?.MainPage as Shell ?? lastCreated;

        public IList<ShellItem> Items { get; }
        public ShellItem CurrentItem
        {
            get => (ShellItem)GetValue(CurrentItemProperty) ?? Items.FirstOrDefault(i => i.IsVisible && i is not MenuShellItem);
            set => SetValue(CurrentItemProperty, value);
        }
        public Page CurrentPage => CurrentSection?.PresentedPage;
        public ShellNavigationState CurrentState => new("//" + string.Join("/", new[] { CurrentItem?.Route, CurrentSection?.Route, CurrentSection?.CurrentItem?.Route }
            .Concat(CurrentSection?.Stack.Skip(1).Select(p => p.GetType().Name) ?? Enumerable.Empty<string>()).Where(r => r != null)));
        internal override Page ShownChild => CurrentPage;
        ShellSection CurrentSection => CurrentItem?.CurrentItem;

        public bool FlyoutIsPresented { get => (bool)GetValue(FlyoutIsPresentedProperty); set => SetValue(FlyoutIsPresentedProperty, value); }
        public FlyoutBehavior FlyoutBehavior { get => (FlyoutBehavior)GetValue(FlyoutBehaviorProperty); set => SetValue(FlyoutBehaviorProperty, value); }
        public Color FlyoutBackgroundColor { get => (Color)GetValue(FlyoutBackgroundColorProperty); set => SetValue(FlyoutBackgroundColorProperty, value); }
        public object FlyoutHeader { get => GetValue(FlyoutHeaderProperty); set => SetValue(FlyoutHeaderProperty, value); }
        public object FlyoutFooter { get => GetValue(FlyoutFooterProperty); set => SetValue(FlyoutFooterProperty, value); }
        public DataTemplate FlyoutHeaderTemplate { get => (DataTemplate)GetValue(FlyoutHeaderTemplateProperty); set => SetValue(FlyoutHeaderTemplateProperty, value); }
        public DataTemplate FlyoutFooterTemplate { get => (DataTemplate)GetValue(FlyoutFooterTemplateProperty); set => SetValue(FlyoutFooterTemplateProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate MenuItemTemplate { get => (DataTemplate)GetValue(MenuItemTemplateProperty); set => SetValue(MenuItemTemplateProperty, value); }

        public event EventHandler<ShellNavigatedEventArgs> Navigated;

        internal override INavigation FallbackNavigation => CurrentSection?.Navigation ?? base.FallbackNavigation;

        public static View GetTitleView(BindableObject element) => (View)element.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject element, View value) => element.SetValue(TitleViewProperty, value);
        public static Color GetBackgroundColor(BindableObject element) => (Color)element.GetValue(BackgroundColorProperty);
        public static void SetBackgroundColor(BindableObject element, Color value) => element.SetValue(BackgroundColorProperty, value);
        public static bool GetNavBarIsVisible(BindableObject element) => (bool)element.GetValue(NavBarIsVisibleProperty);
        public static void SetNavBarIsVisible(BindableObject element, bool value) => element.SetValue(NavBarIsVisibleProperty, value);
        public static bool GetNavBarHasShadow(BindableObject element) => (bool)element.GetValue(NavBarHasShadowProperty);
        public static void SetNavBarHasShadow(BindableObject element, bool value) => element.SetValue(NavBarHasShadowProperty, value);
        public static bool GetTabBarIsVisible(BindableObject element) => (bool)element.GetValue(TabBarIsVisibleProperty);
        public static void SetTabBarIsVisible(BindableObject element, bool value) => element.SetValue(TabBarIsVisibleProperty, value);
        public static BackButtonBehavior GetBackButtonBehavior(BindableObject element) => (BackButtonBehavior)element.GetValue(BackButtonBehaviorProperty);
        public static void SetBackButtonBehavior(BindableObject element, BackButtonBehavior value) => element.SetValue(BackButtonBehaviorProperty, value);
        public static FlyoutBehavior GetFlyoutBehavior(BindableObject element) => (FlyoutBehavior)element.GetValue(FlyoutBehaviorProperty);
        public static void SetFlyoutBehavior(BindableObject element, FlyoutBehavior value) => element.SetValue(FlyoutBehaviorProperty, value);
        public static DataTemplate GetItemTemplate(BindableObject element) => (DataTemplate)element.GetValue(ItemTemplateProperty);
        public static void SetItemTemplate(BindableObject element, DataTemplate value) => element.SetValue(ItemTemplateProperty, value);
        public static DataTemplate GetMenuItemTemplate(BindableObject element) => (DataTemplate)element.GetValue(MenuItemTemplateProperty);
        public static void SetMenuItemTemplate(BindableObject element, DataTemplate value) => element.SetValue(MenuItemTemplateProperty, value);

        void SectionChanged(Page before)
        {
            if (!IsAppeared || before == CurrentPage) return;
            before?.SendDisappearing();
            CurrentPage?.SendAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            var section = CurrentSection?.NavigationStack;
            if (section == null || section.PushedCount == 0) return false;
            section.PopAsync();
            return true;
        }

        public Task GoToAsync(ShellNavigationState state) => GoToAsync(state, true, null);
        public Task GoToAsync(ShellNavigationState state, bool animate) => GoToAsync(state, animate, null);
        public Task GoToAsync(ShellNavigationState state, IDictionary<string, object> parameters) => GoToAsync(state, true, parameters);

        /// <summary>`//A/B` selects the shell item routed A then goes on to B; `X` pushes the page registered for X; `..` pops;
        /// a query (`?a=b`) and the parameters set the destination page's [QueryProperty]s (and its view model's).</summary>
        public async Task GoToAsync(ShellNavigationState state, bool animate, IDictionary<string, object> parameters)
        {
            var previous = CurrentState;
            var text = state?.Location?.OriginalString ?? "";
            // This stub writes each navigation to the console, which MAUI does not.
            Console.WriteLine($"[Shell] GoToAsync {text}");
            var query = new Dictionary<string, object>();
            int q = text.IndexOf('?');
            if (q >= 0)
            {
                foreach (var pair in text[(q + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = pair.Split('=', 2);
                    query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
                text = text[..q];
            }
            if (parameters != null) foreach (var (k, v) in parameters) query[k] = v;

            var segments = text.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
            if (text.StartsWith("//"))
            {
                var target = segments.Count == 0 ? null : FindRoute(segments[0], Items);
                if (target == null) throw new ArgumentException($"unable to figure out route for: {state}", nameof(state));
                segments.RemoveAt(0);
                while (segments.Count > 0 && FindRoute(segments[0], new[] { target.Value.item }) is { } inner) { target = inner; segments.RemoveAt(0); }
                var (item, section, content) = target.Value;
                if (segments.Count == 0 && content?.Page is { } shown) ApplyQuery(shown, query, reset: true);
                var before = CurrentPage;
                CurrentSection?.NavigationStack.Clear();
                section.NavigationStack.Clear();
                if (content != null) section.CurrentItem = content;
                item.CurrentItem = section;
                CurrentItem = item;
                SectionChanged(before);
            }
            for (int i = 0; i < segments.Count; i++)
            {
                var section = CurrentSection?.NavigationStack ?? throw new InvalidOperationException("The shell has no current section.");
                // When ".." is the last segment, the query goes to the page left on top after the
                // pop.
                if (segments[i] == "..") { await section.PopAsync(animate); if (i == segments.Count - 1 && CurrentPage is { } back) ApplyQuery(back, query); continue; }
                var page = Routing.CreatePage(segments[i]) ?? throw new ArgumentException($"unable to figure out route for: {state}", nameof(state));
                if (i == segments.Count - 1) ApplyQuery(page, query);
                await section.PushAsync(page, animate);
            }
            if (segments.Count == 0 && !text.StartsWith("//") && CurrentPage is { } current) ApplyQuery(current, query);
            // Only Navigated is raised here, so navigation cannot be cancelled. MAUI also raises a
            // cancellable Navigating event first.
            Navigated?.Invoke(this, new ShellNavigatedEventArgs(previous, CurrentState));
        }

        /// <summary>The item, section and content among the given items whose Route is the given one.</summary>
        static (ShellItem item, ShellSection section, ShellContent content)? FindRoute(string route, IEnumerable<ShellItem> items)
        {
            foreach (var item in items)
            {
                if (item.Route == route && item.CurrentItem is { } s0) return (item, s0, s0.CurrentItem);
                foreach (var section in item.Items)
                {
                    if (section.Route == route) return (item, section, section.CurrentItem);
                    foreach (var content in section.Items)
                        if (content.Route == route) return (item, section, content);
                }
            }
            return null;
        }

        /// <summary>Sets a page's [QueryProperty]s from the query (URL-decoded) and parameters, and those of its view model;
        /// with reset (a shown page navigated to again), those the query does not carry go back to their default.</summary>
        static void ApplyQuery(Page page, IDictionary<string, object> query, bool reset = false)
        {
            if (query.Count == 0 && !reset) return;
            // Only [QueryProperty] attributes are honoured in this stub. MAUI also calls
            // ApplyQueryAttributes on a page or view model that implements IQueryAttributable.
            ApplyQuery((object)page, query, reset);
            if (page.BindingContext != null) ApplyQuery(page.BindingContext, query, reset);
        }

        static void ApplyQuery(object target, IDictionary<string, object> query, bool reset)
        {
            foreach (var attribute in target.GetType().GetCustomAttributes<QueryPropertyAttribute>(true))
            {
                if (!query.TryGetValue(attribute.QueryId, out var value) && !reset) continue;
                var property = target.GetType().GetProperty(attribute.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (property?.CanWrite == true) property.SetValue(target, ValueConverter.ConvertTo(value, property.PropertyType));
            }
        }
    }
}
