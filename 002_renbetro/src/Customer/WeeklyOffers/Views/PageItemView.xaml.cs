/*
 * Shows one catalogue page in the weekly offers view and sizes its grid from the device screen. A
 * tap publishes the bound page's number as a selection event on the message bus.
 */
#pragma warning disable
namespace renbetro.Customer.WeeklyOffers.Views;

using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Net.Http;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.PlatformConfiguration;
using global::Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using global::Microsoft.Maui.Controls.Xaml;
using global::Microsoft.Maui.Graphics;
using global::Microsoft.Maui.Layouts;
using global::EventBus.Maui;
using global::renbetro.Events;
using global::Microsoft.Maui.Devices;
using global::renbetro.Services.WeeklyOffers.Models;

public partial class PageItemView : global::Microsoft.Maui.Controls.ContentView
{
	public PageItemView()
	{
		InitializeComponent();
		// The pixel width divided by density gives device-independent units, then half minus a
		// margin; for example, 1080 px at density 2.75 gives 392.7 / 2 − 16 ≈ 180.4.
		PageItemViewGrid.HeightRequest = (double) DeviceDisplay.MainDisplayInfo.Width / (double) DeviceDisplay.MainDisplayInfo.Density / 2.0 - 16.0;
	}

	public void OnPageTapped(object sender, EventArgs e)
	{
		PageModel pageModel = this.BindingContext as PageModel;
		// A tap is ignored when the binding context is null or not a PageModel.
		if (pageModel == null)
			return;
		MessageBus.Instance.Publish<CatalogPageSelectedEvent>(new CatalogPageSelectedEvent(pageModel.PageNumber, true, true));
	}
}
