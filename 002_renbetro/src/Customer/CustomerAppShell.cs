/*
 * Supplies the data template for the legal entry in the shell's flyout menu, producing a menu item
 * with an icon, a translated label and theme-dependent text colour. Colours come from a resource
 * lookup that checks the shell's own resources before the application's.
 */
#pragma warning disable
namespace renbetro.Customer;

using global::Microsoft.Maui.Controls;
using global::renbetro.Customer.Shared.Views;

public partial class CustomerAppShell : global::Microsoft.Maui.Controls.Shell
{
	private DataTemplate CreateLegalMenuItemTemplate()
	{
		return new DataTemplate(() =>
		{
			FlyoutMenuItemView legalMenuItem = new FlyoutMenuItemView();
			legalMenuItem.SetValue(FlyoutMenuItemView.SourceProperty, "bubble_alert.png");
			legalMenuItem.SetValue(FlyoutMenuItemView.SetImageColorProperty, true);
			legalMenuItem.SetValue(FlyoutMenuItemView.TranslationKeyProperty, "AppShellFlyoutMenuItemLegal");
			// The lookups run each time the template creates a view; an unknown key yields null
			// for that theme.
			legalMenuItem.SetAppTheme<object>(FlyoutMenuItemView.TextColorProperty, FindStaticResource("LightGrayDarkColor"), FindStaticResource("DarkGrayDarkColor"));
			return legalMenuItem;
		});
	}

	private object FindStaticResource(string key)
	{
		object value;
		// Shell resources are checked first, so a key defined here overrides the application-wide
		// one.
		if (Resources != null && Resources.TryGetValue(key, out value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		return null;
	}
}
