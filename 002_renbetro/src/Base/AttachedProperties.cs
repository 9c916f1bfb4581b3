namespace renbetro.Base;

public static class AttachedProperties
{
    /// <summary>False: the label keeps its font size when the user enlarges the system font.</summary>
    public static readonly BindableProperty AccessibilityChangeableFontSizeProperty = BindableProperty.CreateAttached(
        "AccessibilityChangeableFontSize", typeof(bool), typeof(AttachedProperties), true);

    public static bool GetAccessibilityChangeableFontSize(BindableObject view) => (bool)view.GetValue(AccessibilityChangeableFontSizeProperty);

    public static void SetAccessibilityChangeableFontSize(BindableObject view, bool value) => view.SetValue(AccessibilityChangeableFontSizeProperty, value);
}
