// Stand-in for Microsoft.Maui.Controls pages and navigation: Page, ContentPage, NavigationPage, INavigation (page stacks
// raising OnAppearing/OnDisappearing), ToolbarItem/MenuItem, and dialogs answered from a queue (DialogAnswers).
using System.Windows.Input;
using Microsoft.Maui.Controls.PlatformConfiguration;

namespace Microsoft.Maui.Controls
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        void InsertPageBefore(Page page, Page before);
        void RemovePage(Page page);
    }

    /// <summary>A page stack over a root (a NavigationPage's, a shell section's); the modal stack is the app's, shared.</summary>
    internal sealed class NavigationStackImpl : INavigation
    {
        /// <summary>
        /// Static, so every stack instance shares one modal list for the whole process. MAUI keeps
        /// a modal stack per window.
        /// </summary>
        static readonly List<Page> modals = new();
        readonly Element owner;
        readonly Func<Page> root;
        readonly Action changed;
        readonly List<Page> pushed = new();

        public NavigationStackImpl(Element owner, Func<Page> root, Action changed = null) { this.owner = owner; this.root = root; this.changed = changed; }

        public Page Top { get { lock (pushed) return pushed.LastOrDefault() ?? root(); } }
        public int PushedCount { get { lock (pushed) return pushed.Count; } }

        public IReadOnlyList<Page> NavigationStack
        {
            get { var r = root(); lock (pushed) return (r == null ? pushed : pushed.Prepend(r)).ToList(); }
        }

        public IReadOnlyList<Page> ModalStack { get { lock (modals) return modals.ToList(); } }

        public Task PushAsync(Page page) => PushAsync(page, true);
        public Task PushAsync(Page page, bool animated)
        {
            var old = Top;
            lock (pushed) pushed.Add(page);
            if (page != owner) page.Parent = owner;
            old?.SendDisappearing();
            page.SendAppearing();
            changed?.Invoke();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);
        public Task<Page> PopAsync(bool animated)
        {
            Page page;
            lock (pushed)
            {
                if (pushed.Count == 0) return Task.FromResult<Page>(null);
                page = pushed[^1];
                pushed.RemoveAt(pushed.Count - 1);
            }
            page.SendDisappearing();
            if (page.Parent == owner) page.Parent = null;
            Top?.SendAppearing();
            changed?.Invoke();
            return Task.FromResult(page);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);
        public Task PopToRootAsync(bool animated)
        {
            List<Page> gone;
            lock (pushed) { gone = pushed.ToList(); pushed.Clear(); }
            if (gone.Count == 0) return Task.CompletedTask;
            gone[^1].SendDisappearing();
            foreach (var p in gone) if (p.Parent == owner) p.Parent = null;
            root()?.SendAppearing();
            changed?.Invoke();
            return Task.CompletedTask;
        }

        /// <summary>Drops the pushed pages at once (an absolute shell route), the shown one disappearing.</summary>
        internal void Clear()
        {
            List<Page> gone;
            lock (pushed) { gone = pushed.ToList(); pushed.Clear(); }
            foreach (var p in gone) { p.SendDisappearing(); if (p.Parent == owner) p.Parent = null; }
            if (gone.Count > 0) changed?.Invoke();
        }

        public void InsertPageBefore(Page page, Page before)
        {
            // A before that is not among the pushed pages, such as the root or a page not on the
            // stack, gives IndexOf -1, which Math.Max turns into 0. The page then lands just above
            // the root. MAUI throws an ArgumentException when before is not on the stack.
            lock (pushed) pushed.Insert(Math.Max(0, pushed.IndexOf(before)), page);
            page.Parent = owner;
            changed?.Invoke();
        }

        public void RemovePage(Page page)
        {
            // Removing the root, or a page not on the stack, changes nothing here: PopAsync finds
            // no pushed page, or Remove finds nothing, and changed is still raised for the second.
            // MAUI throws when the page to remove is the root and also the current page.
            if (page == Top) { PopAsync(); return; }
            lock (pushed) pushed.Remove(page);
            changed?.Invoke();
        }

        static Page Shown => ModalTop ?? Application.Current?.MainPage;
        static Page ModalTop { get { lock (modals) return modals.LastOrDefault(); } }

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task PushModalAsync(Page page, bool animated)
        {
            var below = Shown;
            lock (modals) modals.Add(page);
            page.Parent ??= Application.Current;
            below?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            Page page;
            lock (modals)
            {
                if (modals.Count == 0) return Task.FromResult<Page>(null);
                page = modals[^1];
                modals.RemoveAt(modals.Count - 1);
            }
            page.SendDisappearing();
            if (page.Parent == Application.Current) page.Parent = null;
            Shown?.SendAppearing();
            return Task.FromResult(page);
        }
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), Thickness.Zero);
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        INavigation ownNavigation;
        IList<ToolbarItem> toolbarItems;

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public ImageSource BackgroundImageSource { get => (ImageSource)GetValue(BackgroundImageSourceProperty); set => SetValue(BackgroundImageSourceProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public IList<ToolbarItem> ToolbarItems => toolbarItems ??= new ElementList<ToolbarItem>(this);

        /// <summary>Whether the page is on screen (between its Appearing and Disappearing).</summary>
        public bool IsAppeared { get; private set; }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        /// <summary>A page outside any container navigates on a stack of its own (as if wrapped in a NavigationPage).</summary>
        internal override INavigation FallbackNavigation => ownNavigation ??= new NavigationStackImpl(this, () => this);

        /// <summary>The page shown inside this one (a NavigationPage's current page, a shell's current page).</summary>
        internal virtual Page ShownChild => null;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed()
        {
            if (Navigation is NavigationStackImpl nav && nav.PushedCount > 0) { nav.PopAsync(); return true; }
            return false;
        }

        public void SendAppearing()
        {
            if (IsAppeared) return;
            IsAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            ShownChild?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!IsAppeared) return;
            ShownChild?.SendDisappearing();
            IsAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        public Task DisplayAlert(string title, string message, string cancel) => DialogAnswers.Alert(title, message, null, cancel);
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => DialogAnswers.Alert(title, message, accept, cancel);
        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
            => DialogAnswers.ActionSheet(title, cancel, destruction, buttons);
        /// <summary>
        /// The placeholder, maxLength and keyboard arguments are dropped, and initialValue is not
        /// returned when no answer is queued. In that case the prompt gives null, as a cancelled
        /// MAUI prompt does.
        /// </summary>
        public Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string placeholder = null,
            int maxLength = -1, Keyboard keyboard = null, string initialValue = "")
            => DialogAnswers.Prompt(title, message, accept, cancel, initialValue);

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform => new PlatformElementConfiguration<T, Page>(this);
    }

    /// <summary>Answers for the dialogs the app shows: a caller queues them; an unanswered dialog is cancelled.</summary>
    public static class DialogAnswers
    {
        static readonly Queue<object> answers = new();
        static readonly List<string> shown = new();

        public static void Enqueue(object answer) { lock (answers) answers.Enqueue(answer); }
        public static void Clear() { lock (answers) { answers.Clear(); shown.Clear(); } }
        public static IReadOnlyList<string> Shown { get { lock (answers) return shown.ToList(); } }

        static object Next(string kind, string title, string message)
        {
            Console.WriteLine($"[{kind}] {title}: {message}");
            lock (answers)
            {
                shown.Add($"{title}: {message}");
                return answers.Count > 0 ? answers.Dequeue() : null;
            }
        }

        internal static Task<bool> Alert(string title, string message, string accept, string cancel)
        {
            // A one-button alert still takes one queued answer, which it discards, and always
            // gives false. A two-button alert gives true for a queued true or for a string equal
            // to the accept text, and false for anything else, including an empty queue.
            if (accept == null) { Next("Alert", title, $"{message} [{cancel}]"); return Task.FromResult(false); }
            var answer = Next("Alert", title, $"{message} [{accept}/{cancel}]");
            return Task.FromResult(answer is bool b ? b : answer is string s && s == accept);
        }

        internal static Task<string> ActionSheet(string title, string cancel, string destruction, string[] buttons)
        {
            var choices = new[] { destruction }.Concat(buttons ?? Array.Empty<string>()).Where(c => c != null).ToList();
            var answer = Next("ActionSheet", title, string.Join(" | ", choices) + (cancel == null ? "" : $" [{cancel}]"));
            // An int answer picks from the destruction button followed by the other buttons, with
            // nulls dropped. For destruction "Delete" and buttons "A","B", answer 1 gives "A". A
            // string answer is returned as is, even when it matches no button. An out-of-range int
            // or no answer gives the cancel text.
            return Task.FromResult(answer switch { int i when i >= 0 && i < choices.Count => choices[i], string s => s, _ => cancel });
        }

        internal static Task<string> Prompt(string title, string message, string accept, string cancel, string initialValue)
        {
            var answer = Next("Prompt", title, $"{message} [{accept}/{cancel}]");
            return Task.FromResult(answer?.ToString());
        }
    }

    public class TemplatedPage : Page { }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild((Element)o, (Element)n));
        public static readonly BindableProperty HideSoftInputOnTappedProperty = BindableProperty.Create(nameof(HideSoftInputOnTapped), typeof(bool), typeof(ContentPage), false);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool HideSoftInputOnTapped { get => (bool)GetValue(HideSoftInputOnTappedProperty); set => SetValue(HideSoftInputOnTappedProperty, value); }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage),
            propertyChanged: (b, o, n) => (b as Element)?.ReplaceChild((Element)o, (Element)n));

        readonly NavigationStackImpl stack;
        Page rootPage;

        public NavigationPage() { stack = new NavigationStackImpl(this, () => rootPage); Navigation = stack; }

        public NavigationPage(Page root) : this()
        {
            rootPage = root;
            root.Parent = this;
        }

        public Page RootPage => rootPage;
        public Page CurrentPage => stack.Top;
        internal override Page ShownChild => CurrentPage;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(BindableObject page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(BindableObject page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);
    }

    public enum ToolbarItemOrder { Default, Primary, Secondary }

    public class MenuItem : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuItem));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MenuItem));
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(MenuItem), true);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        public event EventHandler Clicked;

        /// <summary>The user picked this item: raises Clicked and runs Command.</summary>
        public void SendClicked()
        {
            if (!IsEnabled) return;
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class ToolbarItem : MenuItem
    {
        public ToolbarItem() { }
        public ToolbarItem(string name, string icon, Action activated, ToolbarItemOrder order = ToolbarItemOrder.Default, int priority = 0)
        {
            Text = name;
            if (icon != null) IconImageSource = icon;
            if (activated != null) Clicked += (_, _) => activated();
            Order = order; Priority = priority;
        }

        public ToolbarItemOrder Order { get; set; }
        public int Priority { get; set; }
    }
}
