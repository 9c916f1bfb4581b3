/*
 * Describes one feed teaser as read from JSON, together with the enums that pick its layout, title
 * font and size, text color, image effect and placeholder. Newtonsoft.Json matches each property
 * to the key in its JsonProperty attribute, so a C# property can be renamed freely, but changing
 * an attribute string stops that key from being read.
 */
#nullable disable
using System;
using FFImageLoading.Helpers.Gif;
using Newtonsoft.Json;
using Refit;

namespace VelreVel.AppBackend.Model
{
    public class FeedItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        /// <summary>
        /// When the key is absent this stays 0, which is large.
        /// </summary>
        [JsonProperty("feedItemLayoutVariant")]
        public FeedItemLayoutVariant ItemLayout { get; set; }

        [JsonProperty("feedItemTitle")]
        public string FeedItemTitle { get; set; }
        [JsonProperty("feedItemTitleFont")]
        public TeaserFont FeedItemTitleFont { get; set; }

        [JsonProperty("feedItemTitleResource")]
        public TextResource FeedItemTitleResource { get; set; }

        [JsonProperty("feedItemTitleSize")]
        public TeaserFontSize FeedItemTitleSize { get; set; }
        [JsonProperty("feedItemText")]
        public string FeedItemText { get; set; }
        [JsonProperty("feedItemTextResource")]
        public TextResource FeedItemTextResource { get; set; }

        [JsonProperty("feedItemAnnotation")]
        public string FeedItemAnnotation { get; set; }

        [JsonProperty("feedItemAnnotationResource")]
        public TextResource FeedItemAnnotationResource { get; set; }

        [JsonProperty("feedItemFontColor")]
        public TeaserFontColor FeedItemFontColor { get; set; }
        [JsonProperty("feedItemImageUrl")]
        public string FeedItemImageUrl { get; set; }
        [JsonProperty("feedItemImageUrlDark")]
        public string FeedItemImageUrlDark { get; set; }
        [JsonProperty("feedItemEffect")]
        public TeaserEffect FeedItemEffect { get; set; }
        [JsonProperty("feedItemPlaceholder")]
        public TeaserPlaceholder FeedItemPlaceholder { get; set; }
        [JsonProperty("feedItemTargetUrl")]
        public string FeedItemTargetUrl { get; set; }
        /// <summary>
        /// Both flags stay false when their keys are missing from the JSON.
        /// </summary>
        [JsonProperty("feedItemIsExpanded")]
        public bool FeedItemIsExpanded { get; set; }
        [JsonProperty("feedItemIsPreview")]
        public bool FeedItemIsPreview { get; set; }

        [JsonProperty("applicationId")]
        public string ApplicationId { get; set; }
    }

    /// <summary>
    /// The explicit numbers fix which numeric JSON value selects each layout, so reordering the
    /// members keeps the mapping.
    /// </summary>
    public enum FeedItemLayoutVariant
    {
        large = 0,
        small = 1,
        lastySmall = 2,
        financial = 3
    }

    public enum TeaserFont
    {
        pro,
        sign,
        payback
    }
    public enum TeaserFontSize
    {
        /// <summary>
        /// For example, medium is 25, so the view sets a 25-point title, or 37.5 for its scaled
        /// font.
        /// </summary>
        small = 20, medium = 25, large = 30
    }
    public enum TeaserFontColor
    {
        white,
        black,
        primary,
        payback
    }

    /// <summary>
    /// Members are numbered from 0, so an absent key gives none.
    /// </summary>
    public enum TeaserEffect
    {
        none,
        blur,
        grayscale
    }

    /// <summary>
    /// As with TeaserEffect, an absent key gives none.
    /// </summary>
    public enum TeaserPlaceholder
    {
        none,
        image,
        drawn
    }
}
