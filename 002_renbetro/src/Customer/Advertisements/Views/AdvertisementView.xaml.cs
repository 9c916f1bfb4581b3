/*
 * Renders an advertisement teaser from an AdvertisementModel binding context. The model's enums
 * pick the title font, title size and the colors of three labels, and one image source is shared
 * by two image views. Each binding change first refreshes the images, so a null or foreign context
 * falls back to the placeholder, and then restyles the labels. Placeholders are also set at
 * construction, before any context arrives.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using VelreVel.AppBackend.Model;

namespace renbetro.Customer.Advertisements.Views;

public partial class AdvertisementView : ContentView
{
	public AdvertisementView()
	{
		InitializeComponent();
		ImageView1.Source = ImageSource.FromFile("placeholder_error.png");
		ImageView2.Source = ImageSource.FromFile("placeholder_error.png");

	}

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
		// Runs before the type check so that a cleared or non-model context still resets both
		// images to the placeholder.
		UpdateImageSource();
		// The exact type comparison also rejects subclasses of AdvertisementModel, which leaves
		// the labels styled as before.
		if (BindingContext == null || BindingContext.GetType() != typeof(AdvertisementModel))
		{
			return;
		}

		AdvertisementModel teaser = BindingContext as AdvertisementModel;

		if (!string.IsNullOrEmpty(teaser.Title))
		{
			switch (teaser.TitleFont)
			{
				case TeaserFont.Inter:
					TitleLabel.FontFamily = "ProBold";
					break;
				case TeaserFont.Payback:
					TitleLabel.FontFamily = "PaybackRegular";
					break;
                case TeaserFont.Verveine:
                    TitleLabel.FontFamily = "SignPainter";
                    break;
				default:
					TitleLabel.FontFamily = "ProBold";
					break;
			}


			if (teaser.TitleFont == TeaserFont.Verveine)
            {
				// The int cast happens before scaling: a TitleSize whose int value is 20 gives 30.
				TitleLabel.FontSize = (int)teaser.TitleSize * 1.5;
			}
            else
            {
				TitleLabel.FontSize = (int)teaser.TitleSize;
			}
		}

		// font color needs defaults so it will be overwritten for each layout
		switch (teaser.FontColor)
		{
			case TeaserFontColor.Dark:
				TitleLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				TextLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				AnnotationLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				break;
			case TeaserFontColor.Light:
				TitleLabel.TextColor = (Color)Application.Current.Resources["WhiteColor"];
				TextLabel.TextColor = (Color)Application.Current.Resources["WhiteColor"];
				AnnotationLabel.TextColor = (Color)Application.Current.Resources["WhiteColor"];
				break;
			default:
				TitleLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				TextLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				AnnotationLabel.TextColor = (Color)Application.Current.Resources["TeaserDarkFontColor"];
				break;
		}

		// Runs after the color switch so that Payback titles stay blue under either a light or a
		// dark layout.
		if (teaser.TitleFont == TeaserFont.Payback)
		{
			TitleLabel.TextColor = (Color)Application.Current.Resources["PaybackBlue"];
		}
	}

	public void UpdateImageSource()
	{
		AdvertisementModel teaser = this.BindingContext as AdvertisementModel;

		if ((teaser == null) || 
			(string.IsNullOrEmpty(teaser.ImageUrl)))
		{
			ImageView1.Source = ImageSource.FromFile("placeholder_error.png");
			ImageView2.Source = ImageSource.FromFile("placeholder_error.png");
			return;
		}

		String imageString = teaser.ImageUrl;
		if (imageString.StartsWith("http://"))
		{
			imageString = imageString.Replace("http://", "https://");
		}

		// A malformed URL makes the Uri constructor throw. Cached images are reused for five days.
		var uriImage = new UriImageSource()
		{
			Uri = new Uri(imageString),
			CachingEnabled = true,
			CacheValidity = new TimeSpan(5, 0, 0, 0)
		};

		ImageView1.Source = uriImage;
		ImageView2.Source = uriImage;
	}
}
