/*
 * Gives each page a title bar that can show an image beside the title. The constructor sets the
 * view model as binding context, builds a CustomTitleView, binds its title and image properties to
 * this page's own properties and installs it as the Shell title view. OnAppearing then asks that
 * view to size its image. FrameContent is a second way to set the page's content.
 */
namespace renbetro.Base.Views
{
    public class BaseContentPage : ContentPage
    {
        public static readonly BindableProperty TitleImageProperty = BindableProperty.Create(
            nameof(TitleImage), typeof(string), typeof(BaseContentPage), null);

        public static readonly BindableProperty TitleImageColorProperty = BindableProperty.Create(
            nameof(TitleImageColor), typeof(Color), typeof(BaseContentPage), Colors.Transparent);

        public static readonly BindableProperty TitleImageHeightProperty = BindableProperty.Create(
            nameof(TitleImageHeight), typeof(double), typeof(BaseContentPage), 0.0);

        public static readonly BindableProperty TitleImageWidthProperty = BindableProperty.Create(
            nameof(TitleImageWidth), typeof(double), typeof(BaseContentPage), 0.0);

        /// <summary>
        /// Setting FrameContent replaces Content, and setting it to null empties the page. The
        /// callback only runs this way, so changing Content directly does not update FrameContent.
        /// </summary>
        public static readonly BindableProperty FrameContentProperty = BindableProperty.Create(
            nameof(FrameContent), typeof(View), typeof(BaseContentPage), null,
            propertyChanged: (bindable, _, newValue) => ((BaseContentPage)bindable).Content = (View)newValue);

        public string TitleImage
        {
            get => (string)GetValue(TitleImageProperty);
            set => SetValue(TitleImageProperty, value);
        }

        public Color TitleImageColor
        {
            get => (Color)GetValue(TitleImageColorProperty);
            set => SetValue(TitleImageColorProperty, value);
        }

        public double TitleImageHeight
        {
            get => (double)GetValue(TitleImageHeightProperty);
            set => SetValue(TitleImageHeightProperty, value);
        }

        public double TitleImageWidth
        {
            get => (double)GetValue(TitleImageWidthProperty);
            set => SetValue(TitleImageWidthProperty, value);
        }

        public View FrameContent
        {
            get => (View)GetValue(FrameContentProperty);
            set => SetValue(FrameContentProperty, value);
        }

        protected BaseContentPage(object viewModel)
        {
            BindingContext = viewModel;

            var titleView = new CustomTitleView();
            // These bindings use the page itself as source, not the binding context. They
            // therefore follow the page's own properties even though BindingContext is the view
            // model.
            titleView.SetBinding(CustomTitleView.TitleProperty, new Binding(nameof(Title), source: this));
            titleView.SetBinding(CustomTitleView.TitleImageProperty, new Binding(nameof(TitleImage), source: this));
            titleView.SetBinding(CustomTitleView.TitleImageColorProperty, new Binding(nameof(TitleImageColor), source: this));
            titleView.SetBinding(CustomTitleView.TitleImageHeightProperty, new Binding(nameof(TitleImageHeight), source: this));
            titleView.SetBinding(CustomTitleView.TitleImageWidthProperty, new Binding(nameof(TitleImageWidth), source: this));
            Shell.SetTitleView(this, titleView);
        }

        /// <summary>
        /// Runs on each appearance, after the bindings have delivered the image properties. The
        /// cast yields null, and nothing happens, if some other title view has replaced this one.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (Shell.GetTitleView(this) as CustomTitleView)?.SetupImageSize();
        }
    }
}
