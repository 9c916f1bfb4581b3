using QualaLia.Models;
using VelreVel.AppBackend.Model;

using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace renbetro.Services.WeeklyOffers.Models
{
    /// <summary>
    /// App-side copy of a backend catalog. Pages and products are held in ObservableCollection so
    /// that bound views are notified when items are added or removed.
    /// </summary>
    public class Catalog
    {
        public string Name { get; set; }

        /// <summary>
        /// When built from a CatalogModel, this holds only SpecialCatalog or StoreCatalog (see
        /// SetKind).
        /// </summary>
        public CatalogType Kind { get; set; }

        public string Group { get; set; }

        public string Bkz { get; set; }

        public string Url { get; set; }

        public string Pdf { get; set; }

        public string Size { get; set; }

        public int NumberOfPages { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Week { get; set; }

        public string ImageIntroURL { get; set; }

        public string WebUrl { get; set; }

        public DateTime ValidFromDate { get; set; }

        public DateTime ValidUntilDate { get; set; }

        public DateTime DisplayFromDate { get; set; }

        public DateTime DisplayUntilDate { get; set; }

        public ObservableCollection<PageModel> Pages { get; set; }

        /// <summary>
        /// Leaves Pages null. Only the mapping constructor fills it.
        /// </summary>
        public Catalog() { }

        /// <summary>
        /// Copies every field of the backend model. Pages and their products are rebuilt as new
        /// app-side objects instead of being shared with the source lists.
        /// </summary>
        public Catalog(CatalogModel catalogModel)
        {
            Name = catalogModel.Name;
            SetKind(catalogModel.Kind);
            Group = catalogModel.Group;
            Bkz = catalogModel.Bkz;
            Url = catalogModel.Url;
            Pdf = catalogModel.Pdf;
            Size = catalogModel.Size;
            NumberOfPages = catalogModel.NumberOfPages;
            Width = catalogModel.Width;
            Height = catalogModel.Height;
            Week = catalogModel.Week;
            ImageIntroURL = catalogModel.ImageIntroURL;
            WebUrl = catalogModel.WebUrl;
            ValidFromDate = catalogModel.ValidFromDate;
            ValidUntilDate = catalogModel.ValidUntilDate;
            DisplayFromDate = catalogModel.DisplayFromDate;
            DisplayUntilDate = catalogModel.DisplayUntilDate;
            SetPages(catalogModel.Pages);
        }

        /// <summary>
        /// Always replaces Pages with a new collection, so calling it again drops any earlier
        /// pages. A null list throws in the foreach, and an empty list gives an empty collection.
        /// </summary>
        private void SetPages(List<QualaLia.Models.PageModel> pages)
        {
            Pages = new ObservableCollection<PageModel>();
            foreach (var item in pages)
            {
                Pages.Add(new PageModel(item));
            }
        }

        /// <summary>
        /// Only SpecialCatalog is kept as such. Every other backend kind maps to StoreCatalog,
        /// including any kind added later.
        /// </summary>
        private void SetKind(QualaLia.Models.CatalogType kind)
        {
            if (kind == QualaLia.Models.CatalogType.SpecialCatalog)
            {
                Kind = CatalogType.SpecialCatalog;
            }
            else
            {
                Kind = CatalogType.StoreCatalog;
            }
        }
    }

    /// <summary>
    /// One catalog page together with the products placed on it.
    /// </summary>
    public class PageModel
    {
        public int PageNumber { get; set; }

        public string ImageUrl { get; set; }

        public ObservableCollection<Product> Products { get; set; }

        public PageModel() { }

        /// <summary>
        /// Products are built from page.Products in source order. A null product list throws, and
        /// an empty one gives an empty collection.
        /// </summary>
        public PageModel(QualaLia.Models.PageModel page)
        {
            PageNumber = page.PageNumber;
            ImageUrl = page.ImageUrl;

            Products = new ObservableCollection<Product>();
            foreach (var item in page.Products)
            {
                Products.Add(new Product(item));
            }
        }
    }

    //
    // Zusammenfassung:
    //     Retrieves the structured data returned by AppBackend regarding categories.
    public class Category
    {
        //
        // Zusammenfassung:
        //     Gets or sets is select item. Will be set from the caller.
        public bool IsSelectedItem { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets href
        public string Href { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets id
        public string Id { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets title
        public string Title { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets title label. Will be set from the caller.
        public string TitleLabel { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets type
        public string Type { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets parent
        public string Parent { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets pos
        public string Pos { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets icon url
        public string IconUrl { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets count offers
        public string CountOffers { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets mobile ad image
        public string MobileAdImage { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets mobile ad url
        public string MobileAdUrl { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets anchor
        public string Anchor { get; set; }

        public Category() { }

        /// <summary>
        /// Maps the backend's lowercase, partly German field names (such as titel, typ and
        /// icon_url) onto this model. IsSelectedItem and TitleLabel stay at their defaults here.
        /// </summary>
        public Category(VelreVel.AppBackend.Model.Category category)
        {
            Href = category.href;
            Id = category.id;
            Title = category.titel;
            Type = category.typ;
            Parent = category.parent;
            Pos = category.pos;
            IconUrl = category.icon_url;
            CountOffers = category.count_offers;
            MobileAdImage = category.mobile_ad_image;
            MobileAdUrl = category.mobile_ad_url;
            Anchor = category.anchor;
        }
    }

    /// <summary>
    /// Offer as shown in the app. The JsonPropertyName attributes keep the backend's field names
    /// when the object is serialized, so renaming a C# property does not change the JSON shape.
    /// </summary>
    public class Product
    {
        //
        // Zusammenfassung:
        //     Gets or sets href
        [JsonPropertyName("href")]
        public string Href { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets id
        [JsonPropertyName("id")]
        public string Id { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets typ
        [JsonPropertyName("typ")]
        public string Typ { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets kategorie
        [JsonPropertyName("kategorie")]
        public string Kategorie { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets tipp
        [JsonPropertyName("tipp")]
        public string Tipp { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets hero
        [JsonPropertyName("hero")]
        public string Hero { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets hammer
        [JsonPropertyName("hammer")]
        public string Hammer { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets titel
        [JsonPropertyName("titel")]
        public string Titel { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets text intro
        [JsonPropertyName("text_intro")]
        public string TextIntro { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets text ext
        [JsonPropertyName("text_ext")]
        public string TextExt { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets text info
        [JsonPropertyName("text_info")]
        public string TextInfo { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets text tipp
        [JsonPropertyName("text_tipp")]
        public string TextTipp { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets preis alt
        [JsonPropertyName("preis_alt")]
        public string PreisAlt { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets preis
        [JsonPropertyName("preis")]
        public string Preis { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets preis_uvp
        [JsonPropertyName("preis_uvp")]
        public string PreisUVP { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets bildstandard
        [JsonPropertyName("bildstandard")]
        public string BildStandard { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets bildextra
        [JsonPropertyName("bildextra")]
        public string BildExtra { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets bildslider
        [JsonPropertyName("bildslider")]
        public string BildSlider { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets mgb
        [JsonPropertyName("mgb")]
        public string MGB { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets ean
        [JsonPropertyName("ean")]
        public string EAN { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets art var geb nr
        [JsonPropertyName("art_var_geb_nr")]
        public string ArtVarGebNr { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets ratings avg
        [JsonPropertyName("ratings_avg")]
        public string RatingsAvg { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets ratings total
        [JsonPropertyName("ratings_total")]
        public string RatingsTotal { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets seite
        [JsonPropertyName("seite")]
        public string Seite { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets rasterfeld
        [JsonPropertyName("rasterfeld")]
        public string Rasterfeld { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets grundpreis
        [JsonPropertyName("grundpreis")]
        public string GrundPreis { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets kw
        [JsonPropertyName("kw")]
        public string KW { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets jahr
        [JsonPropertyName("jahr")]
        public string Jahr { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets bildmobil
        [JsonPropertyName("bildmobil")]
        public string BildMobil { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets bildmobil small
        [JsonPropertyName("bildmobil_small")]
        public string BildMobilSmall { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets deeplink
        [JsonPropertyName("deeplink")]
        public string Deeplink { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets deeplink_tracking
        [JsonPropertyName("deeplink_tracking")]
        public string DeeplinkTracking { get; set; }

        //
        // Zusammenfassung:
        //     Gets or sets deeplink_tracking_param
        [JsonPropertyName("deeplink_tracking_param")]
        public string DeeplinkTrackingParam { get; set; }

        public Product() { }

        /// <summary>
        /// Copies an offer field by field. Only the three image fields below are altered on the
        /// way.
        /// </summary>
        public Product(QualaLia.Schemas.Offers.Angebote angebote)
        {
            Href = angebote.Href;
            Id = angebote.Id;
            Typ = angebote.Typ;
            Kategorie = angebote.Kategorie;
            Tipp = angebote.Tipp;
            Hero = angebote.Hero;
            Hammer = angebote.Hammer;
            Titel = angebote.Titel;
            TextIntro = angebote.TextIntro;
            TextExt = angebote.TextExt;
            TextInfo = angebote.TextInfo;
            TextTipp = angebote.TextTipp;
            PreisAlt = angebote.PreisAlt;
            Preis = angebote.Preis;
            PreisUVP = angebote.PreisUVP;
            if (angebote.BildStandard.StartsWith("https://legacy-images.example"))
            {
                BildStandard = angebote.BildStandard.Replace("https://legacy-images.example", "https://www.shop-images.example");
            }
            else
            {
                BildStandard = angebote.BildStandard;
            }
            // Same host rewrite as BildStandard. A null BildExtra throws.
            if (angebote.BildExtra.StartsWith("https://legacy-images.example"))
            {
                BildExtra = angebote.BildExtra.Replace("https://legacy-images.example", "https://www.shop-images.example");
            }
            else
            {
                BildExtra = angebote.BildExtra;
            }
            // Same host rewrite as BildStandard. A null BildSlider throws.
            if (angebote.BildSlider.StartsWith("https://legacy-images.example"))
            {
                BildSlider = angebote.BildSlider.Replace("https://legacy-images.example", "https://www.shop-images.example");
            }
            else
            {
                BildSlider = angebote.BildSlider;
            }
            MGB = angebote.MGB;
            EAN = angebote.EAN;
            ArtVarGebNr = angebote.ArtVarGebNr;
            RatingsAvg = angebote.RatingsAvg;
            RatingsTotal = angebote.RatingsTotal;
            Seite = angebote.Seite;
            Rasterfeld = angebote.Rasterfeld;
            GrundPreis = angebote.GrundPreis;
            KW = angebote.KW;
            Jahr = angebote.Jahr;
            // BildMobil and BildMobilSmall get no host rewrite and are copied exactly as given.
            BildMobil = angebote.BildMobil;
            BildMobilSmall = angebote.BildMobilSmall;
            Deeplink = angebote.Deeplink;
            DeeplinkTracking = angebote.DeeplinkTracking;
            DeeplinkTrackingParam = angebote.DeeplinkTrackingParam;
        }
    }
}
