/*
 * Prepares the data for a store detail screen from the store and store information held by the
 * injected storage service. On construction it picks a font size from the display width, records
 * today's weekday name and copies the store and its information. It then overwrites the current
 * week's opening-hour strings with any matching special opening hours, and sorts services and
 * concessionaires into food and other lists on a background task. The commands work on that state:
 * they call or copy the store's phone number, open a map, toggle overlay frames, push the
 * onboarding page, or push a services page with one of the four lists. Most methods catch
 * exceptions and report them through Track.Exception with a tag built from the instance and the
 * method name, so nothing is rethrown to the caller.
 */
using System.Globalization;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Customer.StoreDetail.Models;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Features.OnBoarding.Views;
using renbetro.Services.StoreInfo.Models;
using renbetro.Services.Storage;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using Real.AppAnalytics;

namespace renbetro.Customer.StoreDetail.ViewModels;

public partial class StoreDetailPageViewModel : ViewModelBase
{
    #region Private Member
    /// <summary>
    /// Source of MyStore and MyStoreInfo. The background task in InitializeServices reads
    /// MyStoreInfo from here again instead of from the property.
    /// </summary>
    private IStorageService _storageService;
    #endregion

    #region ObservableProperties
    [ObservableProperty]
    private Store myStore;
    [ObservableProperty]
    private StoreInformation myStoreInfo;
    [ObservableProperty]
    private ImageSource headerImage;
    /// <summary>
    /// Set to 14 or 16 by SetFontSizesForSmallDevices, depending on the display width.
    /// </summary>
    [ObservableProperty]
    private double fontsize;
    /// <summary>
    /// Holds the DayOfWeek enum name, for example "Monday", whatever the device culture is, because
    /// enum ToString returns the member name.
    /// </summary>
    [ObservableProperty]
    private string currentDayString;
    /// <summary>
    /// Set together with exactly one of the two frame flags by OpeningHours or GasPrices.
    /// CloseOverlay clears all three.
    /// </summary>
    [ObservableProperty]
    private bool showOverlay = false;
    [ObservableProperty]
    private bool showOpeningHoursFrame = false;
    [ObservableProperty]
    private bool showGasPricesFrame = false;
    /// <summary>
    /// Replaced with a new container by InitializeServices. Its four lists are filled on a
    /// background task after the constructor has already returned.
    /// </summary>
    [ObservableProperty]
    private StoreInformationServices services;
    /// <summary>
    /// The four availability flags below are true when the matching Services list is non-empty.
    /// They are set only after both filling loops have finished.
    /// </summary>
    [ObservableProperty]
    private bool foodServicesAvailable;
    [ObservableProperty]
    private bool otherServicesAvailable;
    [ObservableProperty]
    private bool foodPartnersAvailable;
    [ObservableProperty]
    private bool otherPartnersAvailable;
    /// <summary>
    /// True when the petrol station has at least one fuel entry. It is false when MyStoreInfo is
    /// null.
    /// </summary>
    [ObservableProperty]
    private bool isPetrolstationAvailable;
    [ObservableProperty]
    private Color myStoreBackgroundColor;
    #endregion

    /// <summary>
    /// Runs Initialize straight away, so every property except the background-filled service lists
    /// is set by the time the constructor returns.
    /// </summary>
    public StoreDetailPageViewModel(IStorageService storageService)
    {
        _storageService = storageService;
        Initialize();
    }

    #region Initialize
    private void Initialize()
    {
        string tag = this + ".Initialize";

        try
        {
            //Init font sizes for devices with small screen width
            SetFontSizesForSmallDevices();

            // Get the day of the week as string
            CurrentDayString = DateTime.Now.DayOfWeek.ToString();

            // MyStore must be assigned before the next call, because
            // SetCurrentWeekSpecialOpeningHours reads MyStore.SpecialOpeningHours and writes
            // MyStore.OpeningDays.
            MyStore = _storageService.MyStore;
            MyStoreInfo = _storageService.MyStoreInfo;

            SetCurrentWeekSpecialOpeningHours();

            // Called last. It starts the background work and sets the petrol flag.
            InitializeServices();
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Creates an empty Services container and starts a thread-pool task to fill it, without
    /// awaiting that task. Because of this, the petrol flag below is usually set before the service
    /// lists are complete.
    /// </summary>
    private void InitializeServices()
    {
        string tag = this + ".InitializeServices";

        try
        {
            Services = new StoreInformationServices();

            Task.Run(() =>
            {
                try
                {
                    #region fill lists
                    // Sorting uses string.Equals, which is ordinal and case-sensitive. Only a type
                    // title of exactly "food" goes to the food list. A title of "Food" or any
                    // other value goes to the other list. Services contribute their Name.
                    foreach (var service in _storageService.MyStoreInfo.Services)
                    {
                        if (service.Type.Title.Equals("food"))
                        {
                            Services.FoodServices.Add(service.Name);
                        }
                        else
                        {
                            Services.OtherServices.Add(service.Name);
                        }
                    }

                    // Concessionaires are sorted the same way, but they contribute their Title
                    // rather than a Name.
                    foreach (var concessionaire in _storageService.MyStoreInfo.Concessionaires)
                    {
                        if (concessionaire.Type.Title.Equals("food"))
                        {
                            Services.FoodPartners.Add(concessionaire.Title);
                        }
                        else
                        {
                            Services.OtherPartners.Add(concessionaire.Title);
                        }
                    }
                    #endregion
                    FoodServicesAvailable = Services.FoodServices.Count > 0;
                    OtherServicesAvailable = Services.OtherServices.Count > 0;
                    FoodPartnersAvailable = Services.FoodPartners.Count > 0;
                    OtherPartnersAvailable = Services.OtherPartners.Count > 0;
                }
                catch (Exception ex)
                {
                    // The task is never awaited, so an exception raised during the loops is caught
                    // and reported here rather than reaching the caller.
                    Track.Exception(tag, ex);
                }
            });

            // Guards against missing store information, since the flag would otherwise need
            // Petrolstation.Fuel.
            if (MyStoreInfo != null)
            {
                IsPetrolstationAvailable = MyStoreInfo.Petrolstation.Fuel.Count > 0;
            }
            else
            {
                IsPetrolstationAvailable = false;
            }   
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// For each of the seven days of the current ISO week, looks for special opening periods that
    /// cover that date and overwrites that weekday's string in MyStore.OpeningDays. Days with no
    /// covering period keep their existing strings.
    /// </summary>
    public void SetCurrentWeekSpecialOpeningHours()
    {
        string tag = this + ".SetCurrentWeekSpecialOpeningHours";

        try
        {
            // Text used for a day marked as closed. The ?? below turns a null value into an empty
            // string.
            string closedString = (string)Application.Current.Resources["ViewsStoreDetailPageClosedLabelTest"];

            SpecialOpeningHour specialOpeningHour = null;
            // The ISO week of today, with weeks starting on Monday. It is combined with the ISO
            // year in GetDateFromWeekNumberAndDayOfWeek.
            int currentWeek = ISOWeek.GetWeekOfYear(DateTime.Now);

            // dayOfWeek counts days from the Monday of the week, 0 through 6, ending on Sunday.
            for (int dayOfWeek = 0; dayOfWeek < 7; dayOfWeek++)
            {
                // Reset for each day so that a period matched on one day cannot write into another
                // day.
                specialOpeningHour = null;

                var datetime = GetDateFromWeekNumberAndDayOfWeek(currentWeek, dayOfWeek);
                // The switch sits inside this loop and specialOpeningHour is not reset between
                // items. Once a period matches, every later item writes again using the most
                // recent match. When several periods cover the same date, the last matching one in
                // list order decides the string.
                foreach (var item in MyStore.SpecialOpeningHours)
                {
                    // Starttime and Endtime are read as seconds since the Unix epoch. .Date drops
                    // the time of day, so the comparison below works on whole days. For example,
                    // 90000 seconds becomes the second day after the epoch. A value Convert cannot
                    // turn into a number throws, which stops the loop for all remaining days.
                    var dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    var startTime = dateTime.AddSeconds(Convert.ToInt64(item.Starttime)).Date;
                    var endTime = dateTime.AddSeconds(Convert.ToInt64(item.Endtime)).Date;

                    // Both ends are inclusive, so a period is applied on its first and last day.
                    if (startTime <= datetime.Date && datetime.Date <= endTime)
                    {
                        specialOpeningHour = item;
                    }

                    if (specialOpeningHour != null)
                    {
                        switch (datetime.DayOfWeek)
                        {
                            // Each weekday case follows one rule. A day counts as closed when its
                            // end value is null or its text is shorter than 3 characters, such as
                            // "" or "0". Otherwise the day shows "start - end", so a start of "8"
                            // and an end of "20:00" give "8 - 20:00".
                            case DayOfWeek.Monday:
                                if(specialOpeningHour.MondayEnd == null || specialOpeningHour.MondayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.MondaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.MondaysString = specialOpeningHour.MondayStart + " - " + specialOpeningHour.MondayEnd;
                                }
                                break;
                            case DayOfWeek.Tuesday:
                                if (specialOpeningHour.TuesdayEnd == null || specialOpeningHour.TuesdayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.TuesdaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.TuesdaysString = specialOpeningHour.TuesdayStart + " - " + specialOpeningHour.TuesdayEnd;
                                }
                                break;
                            case DayOfWeek.Wednesday:
                                if (specialOpeningHour.WednesdayEnd == null || specialOpeningHour.WednesdayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.WednesdaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.WednesdaysString = specialOpeningHour.WednesdayStart + " - " + specialOpeningHour.WednesdayEnd;
                                }
                                break;
                            case DayOfWeek.Thursday:
                                if (specialOpeningHour.ThursdayEnd == null || specialOpeningHour.ThursdayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.ThursdaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.ThursdaysString = specialOpeningHour.ThursdayStart + " - " + specialOpeningHour.ThursdayEnd;
                                }
                                break;
                            case DayOfWeek.Friday:
                                if (specialOpeningHour.FridayEnd == null || specialOpeningHour.FridayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.FridaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.FridaysString = specialOpeningHour.FridayStart + " - " + specialOpeningHour.FridayEnd;
                                }
                                break;
                            case DayOfWeek.Saturday:
                                if (specialOpeningHour.SaturdayEnd == null || specialOpeningHour.SaturdayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.SaturdaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.SaturdaysString = specialOpeningHour.SaturdayStart + " - " + specialOpeningHour.SaturdayEnd;
                                }
                                break;
                            case DayOfWeek.Sunday:
                                if (specialOpeningHour.SundayEnd == null || specialOpeningHour.SundayEnd.ToString().Length < 3)
                                {
                                    MyStore.OpeningDays.SundaysString = closedString ?? "";
                                }
                                else
                                {
                                    MyStore.OpeningDays.SundaysString = specialOpeningHour.SundayStart + " - " + specialOpeningHour.SundayEnd;
                                }
                                break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Returns the Monday of an ISO week. It first finds the Thursday in the week that contains
    /// January 1; DayOfWeek subtraction gives negative offsets for Friday to Saturday. For example,
    /// if January 1 is a Tuesday, the offset is 4 - 2 = 2, so firstThursday is January 3. The
    /// current culture's calendar rates that as week 1, so weekNum for week 1 drops to 0.
    /// Subtracting 3 days then gives December 31 of the previous year, which is the ISO week 1
    /// Monday.
    /// </summary>
    public DateTime FirstDateOfWeekISO8601(int year, int weekOfYear)
    {
        var jan1 = new DateTime(year, 1, 1);
        int daysOffset = DayOfWeek.Thursday - jan1.DayOfWeek;
        DateTime firstThursday = jan1.AddDays(daysOffset);

        var cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
        int firstWeek = cal.GetWeekOfYear(firstThursday, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        var weekNum = weekOfYear;
        // When firstThursday already lies in week 1, adding weekOfYear full weeks would overshoot
        // by one week, so one is removed.
        if (firstWeek == 1)
        {
            weekNum -= 1;
        }
        var result = firstThursday.AddDays(weekNum * 7);
        // Moves back from the Thursday of the target week to its Monday.
        return result.AddDays(-3);
    }

    private DateTime GetDateFromWeekNumberAndDayOfWeek(int weekNumber, int dayOfWeek)
    {
        DateTime jan1 = new DateTime(DateTime.Now.Year, 1, 1);

        _ = jan1.DayOfWeek;
        // The ISO year is used instead of the calendar year so that it matches the ISO week number
        // near the turn of the year. A late-December day in ISO week 1 therefore resolves against
        // the following year.
        DateTime firstMondayOfYear = FirstDateOfWeekISO8601(ISOWeek.GetYear(DateTime.Now), weekNumber);
        return firstMondayOfYear.AddDays(dayOfWeek);
    }
    #endregion

    #region Commands

    /// <summary>
    /// Shows an action sheet with cancel, the number followed by the call label, and a copy option.
    /// The chosen text decides whether to dial or to copy.
    /// </summary>
    [RelayCommand]
    public async Task CallStore()
    {
        string tag = this + ".CallStore";

        try
        {
            string phoneNumber = MyStore.PhoneLabel;

            string action = await Application.Current.MainPage.DisplayActionSheet(null, (string)Application.Current.Resources["ViewsStoreDetailPageCallStorePromptAnswerCancel"], null, phoneNumber + (string)Application.Current.Resources["ViewsStoreDetailPageCallStorePromptAnswerCall"], (string)Application.Current.Resources["ViewsStoreDetailPageCallStorePromptAnswerCopy"]);

            // Spaces are removed only from the number used for dialing and copying. For example,
            // "12 34" becomes "1234".
            phoneNumber = phoneNumber.Replace(" ", "");

            // Compared against the unmodified PhoneLabel, because that is the text the action
            // sheet displayed.
            if (action == MyStore.PhoneLabel + (string)Application.Current.Resources["ViewsStoreDetailPageCallStorePromptAnswerCall"])
            {
                PhoneDialer.Open(phoneNumber);
            }
            else if (action == (string)Application.Current.Resources["ViewsStoreDetailPageCallStorePromptAnswerCopy"])
            {
                // Copies the number without spaces, then builds a long toast with the
                // copied-to-clipboard text.
                await Clipboard.SetTextAsync(phoneNumber);
                Toast.MakeText((string)Application.Current.Resources["ViewsStoreDetailPageToastCopiedPhoneToClipboardText"], ToastDuration.Long);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Prefers stored coordinates and falls back to geocoding the street and location label. The
    /// result is handed to the platform map with the store name.
    /// </summary>
    [RelayCommand]
    public async Task NavigateToStore()
    {
        Location location = null;

        if (!String.IsNullOrEmpty(MyStore.Latitude) && !String.IsNullOrEmpty(MyStore.Longitude))
        {
            string latitudeString = MyStore.Latitude;
            string longitudeString = MyStore.Longitude;

            // Parsing with the invariant culture means a coordinate such as "52.5" is read with a
            // dot, whatever the device locale is.
            location = new Location(double.Parse(latitudeString, CultureInfo.InvariantCulture), double.Parse(longitudeString, CultureInfo.InvariantCulture));
        }
        else
        {
            try
            {
                // Geocodes the street, location label and country text, and takes the first hit.
                // When there are no results, location stays null.
                location = (await Geocoding.GetLocationsAsync(MyStore.Street + ", " + MyStore.LocationLabel + ", Deutschland")).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Track.Exception(this + ".NavigateToStore", ex);
            }
        }

        var options = new MapLaunchOptions
        {
            Name = MyStore.NameLabel,
        };

        // Any failure to open the map is swallowed without tracking.
        try
        {
            await Map.OpenAsync(location, options);
        }
        catch
        {
            // trying to open navigation; ignored if not possible!
        }
    }

    /// <summary>
    /// Without internet access, it shows an alert on the main thread and returns before navigating.
    /// Otherwise it logs a navigation event and pushes the onboarding page from the dependency
    /// container as a modal page.
    /// </summary>
    [RelayCommand]
    public async Task ChangeStore()
    {
        string tag = this + ". OnChangeStoreClickedCommandAction";

        try
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert((string)Application.Current.Resources["ViewsStoreDetailPageOfflineAlertTitle"], (string)Application.Current.Resources["ViewsStoreDetailPageOfflineAlertMessage"], (string)Application.Current.Resources["ViewsBaseDefaultOkButtonText"]);
                });

                return;
            }

            Analytics.Instance.OnNavigateTo(nameof(OnBoardingPage), null);

            await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<OnBoardingPage>());
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Shows the overlay with the opening-hours frame. CloseOverlay is the counterpart that hides
    /// it again.
    /// </summary>
    [RelayCommand()]
    private void OpeningHours()
    {
        string tag = this + ".OpeningHoursCommandAction";

        try
        {
            ShowOverlay = true;
            ShowOpeningHoursFrame = true;
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    /// <summary>
    /// Shows the overlay with the gas-prices frame, using the same flags that CloseOverlay resets.
    /// </summary>
    [RelayCommand()]
    public void GasPrices()
    {
        string tag = this + ".GasPricesCommandAction";

        try
        {
            ShowOverlay = true;
            ShowGasPricesFrame = true;
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    [RelayCommand()]
    public void CloseOverlay()
    {
        string tag = this + ".CloseOverlayCommandAction";

        try
        {
            ShowOverlay = false;
            ShowOpeningHoursFrame = false;
            ShowGasPricesFrame = false;
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    /// <summary>
    /// Pushes a modal ServicesPage with a fixed title, an image and Services.FoodServices. The
    /// three handlers below follow the same pattern with the other lists. The initial empty list is
    /// replaced before it is used.
    /// </summary>
    [RelayCommand]
    public void FoodServices()
    {
        string tag = this + ".OnFoodServicesTapped";

        try
        {
            string title = "";
            string searchImage = "";
            List<string> services = new List<string>();

            title = "Food-Services";
            searchImage = "platter.png";
            services = Services.FoodServices;

            Shell.Current.Navigation.PushModalAsync(new ServicesPage(title, searchImage, services));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Same as FoodServices, but passes Services.FoodPartners with its own title and image.
    /// </summary>
    [RelayCommand]
    private void FoodPartners()
    {
        string tag = this + ".OnFoodPartnersTapped";

        try
        {
            string title = "";
            string searchImage = "";
            List<string> services = new List<string>();

            title = "Food-Partner";
            searchImage = "dinner.png";
            services = Services.FoodPartners;

            Shell.Current.Navigation.PushModalAsync(new ServicesPage(title, searchImage, services));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Passes Services.OtherPartners, which holds concessionaires whose type title is not exactly
    /// "food".
    /// </summary>
    [RelayCommand]
    private void OtherPartners()
    {
        string tag = this + ".OnOtherPartnersTapped";

        try
        {
            string title = "";
            string searchImage = "";
            List<string> services = new List<string>();

            title = "Weitere Partner";
            searchImage = "bag2.png";
            services = Services.OtherPartners;

            Shell.Current.Navigation.PushModalAsync(new ServicesPage(title, searchImage, services));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Passes Services.OtherServices, which holds services whose type title is not exactly "food".
    /// </summary>
    [RelayCommand]
    private void OtherServices()
    {
        string tag = this + ".OnOtherServicesTapped";

        try
        {
            string title = "";
            string searchImage = "";
            List<string> services = new List<string>();

            title = "Weitere Services";
            searchImage = "store.png";
            services = Services.OtherServices;

            Shell.Current.Navigation.PushModalAsync(new ServicesPage(title, searchImage, services));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    #endregion

    /// <summary>
    /// Chooses 14 when the main display width, as MainDisplayInfo reports it, is 640 or less, and
    /// 16 otherwise. For example, a width of 1080 gives 16. The change notification for Fontsize is
    /// also raised explicitly.
    /// </summary>
    public void SetFontSizesForSmallDevices()
    {
        string tag = this + ".SetFontSizesForSmallDevices";

        try
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var currentOrientation = mainDisplayInfo.Orientation;
            var currentRotation = mainDisplayInfo.Rotation;
            var height = mainDisplayInfo.Height;
            var width = mainDisplayInfo.Width;
            var density = mainDisplayInfo.Density;

            double checkWidth = 640;

            if (width <= checkWidth)
            {
                Fontsize = 14;
                OnPropertyChanged("Fontsize");
                return;
            }
            else
            {
                Fontsize = 16;
                OnPropertyChanged("Fontsize");
            }
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }
}
