/*
 * Holds one store location, which can be filled from JSON through the JsonPropertyName mappings or
 * copied from a Real.StoreInfo.Schemas.Search.Store by the second constructor. That constructor
 * copies the raw fields, builds display labels, and wraps the nested opening days, fuels and
 * special opening hours. It then works out today's opening-hours text, the name label and the
 * phone label, in that order. SetCurrentDayOpeningHours reads OpeningDays and SpecialOpeningHours,
 * and SetPhoneLabel reads PhonePrefix, so those fields must be set before either runs. The
 * constructor and both of those methods catch exceptions and report them to Track.Exception
 * instead of throwing.
 */
using System.Text.Json.Serialization;
using Real.StoreInfo.Schemas.Search;

namespace renbetro.Services.StoreInfo.Models
{
    /// <summary>
    /// The raw properties mirror the JSON keys, while the properties without a mapping are labels
    /// that code in this class derives for display.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// Backing store for Distance; it is written only through the Distance setter so that
        /// DistanceLabel stays in step.
        /// </summary>
        private double _distance;

        [JsonPropertyName("href")]
        public string Href { get; set; }
        [JsonPropertyName("bkz")]
        public string Bkz { get; set; }
        [JsonPropertyName("mms_bkz")]
        public string MmsBkz { get; set; }
        [JsonPropertyName("region_vr")]
        public string RegionVr { get; set; }
        [JsonPropertyName("region_d")]
        public string RegionD { get; set; }
        [JsonPropertyName("region_regional")]
        public string RegionRegional { get; set; }
        [JsonPropertyName("telefax")]
        public string Telefax { get; set; }
        [JsonPropertyName("strasse")]
        public string Street { get; set; }
        [JsonPropertyName("plz")]
        public string Postcode { get; set; }
        [JsonPropertyName("ort")]
        public string Location { get; set; }
        /// <summary>
        /// Has no JSON mapping; the copying constructor sets it to the postcode and location joined
        /// by a space.
        /// </summary>
        public string LocationLabel { get; set; }
        [JsonPropertyName("vorwahl")]
        public string Prefix { get; set; }
        [JsonPropertyName("breite")]
        public string Latitude { get; set; }
        [JsonPropertyName("laenge")]
        public string Longitude { get; set; }
        [JsonPropertyName("telefon")]
        public string Phone { get; set; }
        /// <summary>
        /// Set by SetPhoneLabel from PhonePrefix, not from Phone.
        /// </summary>
        public string PhoneLabel { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        /// <summary>
        /// NameLabel, NameLabelColor and IsMarkthalle are all set together by SetNameLabel.
        /// </summary>
        public string NameLabel { get; set; }

        public string NameLabelColor { get; set; }

        public bool IsMarkthalle { get; set; }
        [JsonPropertyName("markt")]
        public string Supermarkt { get; set; }
        [JsonPropertyName("markt_anzeige")]
        public string MarktIndicator { get; set; }
        [JsonPropertyName("telefon_vw")]
        public string PhonePrefix { get; set; }
        [JsonPropertyName("telefax_vw")]
        public string FaxPrefix { get; set; }
        [JsonPropertyName("oeffnung")]
        public string Opening { get; set; }
        /// <summary>
        /// Set by the copying constructor as a fixed German heading followed by Opening.
        /// </summary>
        public string OpeningLabel { get; set; }

        /// <summary>
        /// The raw JSON text of the daily hours is kept alongside the parsed OpeningDays object
        /// below; the copying constructor copies both.
        /// </summary>
        [JsonPropertyName("oeffnung_einzeltage_json")]
        public string OpenDaysJson { get; set; }

        [JsonPropertyName("oeffnung_einzeltage")]
        public OpenDays OpeningDays { get; set; }
        [JsonPropertyName("kraftstoffe")]
        public Fuel Fuels { get; set; }

        [JsonPropertyName("sonderoeffnungszeiten")]
        public IList<SpecialOpeningHour> SpecialOpeningHours { get; set; }

        /// <summary>
        /// Setting a distance also rewrites DistanceLabel, using the current culture's number
        /// format: 2.5 gives "2.5 km entfernt" under the invariant culture and "2,5 km entfernt"
        /// under German.
        /// </summary>
        public double Distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                DistanceLabel = value + " km entfernt";
            }
        }

        /// <summary>
        /// Can also be set directly, and it is then out of step with Distance until Distance is set
        /// again.
        /// </summary>
        public string DistanceLabel { get; set; }

        /// <summary>
        /// Filled by SetCurrentDayOpeningHours, for example "Heute bis 20:00 Uhr geöffnet" or
        /// "Heute geschlossen"; it stays null until that method succeeds.
        /// </summary>
        public string CurrentDayOpeningHours { get; set; }

        /// <summary>
        /// Leaves every property at its default, with no labels derived.
        /// </summary>
        public Store()
        {

        }

        /// <summary>
        /// Builds the store from a search-schema store and then computes the derived labels. Any
        /// exception is logged, and it stops the copying at that point, so the later properties
        /// keep their defaults.
        /// </summary>
        public Store(Real.StoreInfo.Schemas.Search.Store store)
        {
            // Tag identifying this constructor in the exception log.
            var className = this?.ToString() + ".ctor";
            try
            {
                // A null source leaves the object as empty as the parameterless constructor would.
                if (store == null)
                    return;

                Href = store.Href;
                Bkz = store.Bkz;
                MmsBkz = store.MmsBkz;
                RegionVr = store.RegionVr;
                RegionD = store.RegionD;
                RegionRegional = store.RegionRegional;
                Telefax = store.Telefax;
                Street = store.Street;
                Postcode = store.Postcode;
                Location = store.Location;
                // Example: Postcode "10115" and Location "Berlin" give "10115 Berlin"; a null part
                // adds nothing, but the space is always there.
                LocationLabel = Postcode + " " + Location;
                Prefix = store.Prefix;
                Latitude = store.Latitude;
                Longitude = store.Longitude;
                Phone = store.Phone;
                MarktIndicator = store.MarktIndicator;
                Name = store.Name;
                Supermarkt = store.Supermarkt;
                PhonePrefix = store.PhonePrefix;
                FaxPrefix = store.FaxPrefix;
                Opening = store.Opening;
                // A null Opening leaves only the heading, because string concatenation treats null
                // as empty.
                OpeningLabel = "Öffnungszeiten: " + Opening;
                OpenDaysJson = store.OpenDaysJson;
                // The nested opening days and fuels are wrapped in this namespace's own model
                // types rather than shared with the source.
                OpeningDays = new OpenDays(store.OpeningDays);
                Fuels = new Fuel(store.Fuels);
                // A fresh list is always created; if the source list is null, the foreach throws
                // and the catch logs it, and the labels below stay unset.
                SpecialOpeningHours = new List<SpecialOpeningHour>();
                foreach (var oh in store.SpecialOpeningHours)
                {
                    SpecialOpeningHours.Add(new SpecialOpeningHour(oh));
                }

                // Must run after OpeningDays and SpecialOpeningHours are assigned, because it
                // reads both; it uses the default German texts.
                SetCurrentDayOpeningHours();

                SetNameLabel();

                SetPhoneLabel();


            }
            catch (Exception ex)
            {

                Track.Exception(className, ex);

            }
        }

        /// <summary>
        /// Writes a fixed brand prefix plus Location, a fixed orange colour, and IsMarkthalle
        /// false, whatever the store data says.
        /// </summary>
        private void SetNameLabel()
        {
            NameLabel = $"renbetro {Location}";
            NameLabelColor = "#E65028";
            IsMarkthalle = false;
            
        }

        /// <summary>
        /// Turns PhonePrefix into an international label. Example: "(030) 123-45" splits into "",
        /// "030" and " 123-45"; everything after the first '0' in "030" gives "30", and the last
        /// part without dashes or spaces gives "12345", so the result is "+49 30 12345".
        /// </summary>
        public void SetPhoneLabel()
        {
            var className = this?.ToString() + ".SetPhoneLabel";
            try
            {
                // Splitting on both parentheses puts the area code at index 1 and the number at
                // index 2. Fewer than three parts, or a null PhonePrefix, throws, and the catch
                // below logs it and leaves PhoneLabel unchanged.
                var phonePrefixArray = PhonePrefix.Split('(', ')');

                // If the area code has no '0', IndexOf returns -1, so the position becomes 0 and
                // the whole area code is kept.
                var firstZeroPosition = phonePrefixArray[1].IndexOf('0') + 1;
                PhoneLabel = "+49 " + phonePrefixArray[1][firstZeroPosition..].Replace(" ", "") + " " + phonePrefixArray[2].Replace("-", "").Replace(" ", "");
            }
            catch (Exception ex)
            {

                Track.Exception(className, ex);
               
            }
        }

        /// <summary>
        /// Sets CurrentDayOpeningHours for today's weekday, preferring a special opening period
        /// that covers today over the regular weekly hours. The text parameters default to German
        /// and can be replaced to produce other wording.
        /// </summary>
        public void SetCurrentDayOpeningHours(string openTillText = "Heute bis", string openTillClosingText = "Uhr geöffnet", string todayClosedText = "Heute geschlossen")
        {
            var className = this?.ToString() + ".SetCurrentDayOpeningHours";
            try
            {
                // Stays null unless some special period includes today.
                SpecialOpeningHour specialOpeningHour = null;
                // Today as a local date, compared with the dates of the converted timestamps
                // below.
                var today = DateTime.Today.Date;
                foreach (var oh in SpecialOpeningHours)
                {
                    // Starttime and Endtime are read as seconds since 1970-01-01 00:00; for
                    // example 86400 becomes 1970-01-02. A non-numeric value makes Convert.ToInt64
                    // throw, and the catch then leaves CurrentDayOpeningHours unchanged.
                    var openingStartsTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(Convert.ToInt64(oh.Starttime));
                    var openingEndsTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(Convert.ToInt64(oh.Endtime));

                    // The comparison covers whole dates, inclusive at both ends. The loop does not
                    // stop at a match, so when several periods cover today, the last one in the
                    // list wins.
                    if (openingStartsTime.Date <= today && today <= openingEndsTime.Date)
                    {
                        specialOpeningHour = oh;
                    }
                }

                // Each weekday case follows the same pattern and differs only in which day's
                // properties it reads.
                switch (DateTime.Today.DayOfWeek)
                {

                    case DayOfWeek.Monday:
                        // Regular hours: a non-empty end time gives the "open till" text, and an
                        // empty one means closed. Unlike the special-hours branch, there is no
                        // length check here.
                        if (specialOpeningHour == null)
                        {
                            // Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Mondays.End))
                            {
                                // Example with the default texts and an End of "20:00": "Heute bis
                                // 20:00 Uhr geöffnet".
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Mondays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            // Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.MondayEnd) || specialOpeningHour.MondayEnd.ToString().Length < 3)
                            {
                                // Special hours count as closed when the day's end value is empty
                                // or shorter than three characters, so a short placeholder such as
                                // "-" reads as closed, while "18:00" is shown.
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.MondayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules as Monday, applied to the Tuesday fields.
                    case DayOfWeek.Tuesday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Tuesdays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Tuesdays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            //Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.TuesdayEnd) || specialOpeningHour.TuesdayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.TuesdayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules, applied to the Wednesday fields.
                    case DayOfWeek.Wednesday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Wednesdays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Wednesdays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            // Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.WednesdayEnd) || specialOpeningHour.WednesdayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.WednesdayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules, applied to the Thursday fields.
                    case DayOfWeek.Thursday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Thursdays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Thursdays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            // Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.ThursdayEnd) || specialOpeningHour.ThursdayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.ThursdayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules, applied to the Friday fields.
                    case DayOfWeek.Friday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Fridays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Fridays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            //Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.FridayEnd) || specialOpeningHour.FridayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.FridayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules, applied to the Saturday fields.
                    case DayOfWeek.Saturday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Saturdays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Saturdays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            //Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.SaturdayEnd) || specialOpeningHour.SaturdayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.SaturdayEnd} {openTillClosingText}";
                            }
                        }
                        break;
                    // Same rules, applied to the Sunday fields; any special period covering today
                    // still overrides the regular Sunday hours.
                    case DayOfWeek.Sunday:
                        if (specialOpeningHour == null)
                        {
                            //Regular opening hours
                            if (!string.IsNullOrEmpty(OpeningDays.Sundays.End))
                            {
                                CurrentDayOpeningHours = $"{openTillText} {OpeningDays.Sundays.End} {openTillClosingText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                        }
                        else
                        {
                            //Special opening hours
                            if (string.IsNullOrEmpty(specialOpeningHour.SundayEnd) || specialOpeningHour.SundayEnd.ToString().Length < 3)
                            {
                                CurrentDayOpeningHours = $"{todayClosedText}";
                            }
                            else
                            {
                                CurrentDayOpeningHours = $"{openTillText} {specialOpeningHour.SundayEnd} {openTillClosingText}";

                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {

                // Failures, such as a null OpeningDays, a null day entry or a null
                // SpecialOpeningHours list, are logged, and CurrentDayOpeningHours keeps its
                // previous value.
                Track.Exception(className, ex);
               
            }
        }
    }
}
