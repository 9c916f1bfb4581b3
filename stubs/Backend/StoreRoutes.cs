// Stand-in for the store-info host and the store-search host (/v4) of 004 (Real.StoreInfo.Interfaces.IStoreInformationService,
// IStoreSearchService): one store's details, and the store finder list (all, or near a position).
using System.Globalization;
using System.Text.Json.Nodes;
using static Backend.BackendData;

namespace Backend;

static class StoreRoutes
{
    static readonly string[] Days = ["mo", "di", "mi", "do", "fr", "sa", "so"];
    static readonly string[] DayNames = ["monday", "tuesday", "wednesday", "thursday", "friday", "saturday", "sunday"];

    public static void Map(WebApplication app, BackendData d)
    {
        app.MapGet("/webservices/storeInformation", (HttpRequest r) =>
            d.Store(r.Query["bkz"]) is { } s ? Results.Json(Information(d, s, Host(r))) : Results.NotFound());

        app.MapGet("/v4/realmaerkte.json", (HttpRequest r) =>
        {
            var stores = d.Stores.OfType<JsonObject>().Select(s => (Store: s, Km: 0.0));
            if (!string.IsNullOrEmpty(r.Query["lat"]))
            {
                if (!double.TryParse(r.Query["lat"], CultureInfo.InvariantCulture, out var lat) || !double.TryParse(r.Query["lng"], CultureInfo.InvariantCulture, out var lng)
                    || !double.TryParse(r.Query["radius"], CultureInfo.InvariantCulture, out var radius))
                    return Results.BadRequest();
                stores = stores.Select(x => (x.Store, Km: Km(lat, lng, Num(x.Store["lat"]), Num(x.Store["lng"])))).Where(x => x.Km <= radius).OrderBy(x => x.Km);
            }
            return Results.Json(new JsonObject
            {
                ["stat"] = "ok",
                ["timestamp"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                ["result"] = new JsonObject { ["maerkte"] = new JsonArray(stores.Select(x => (JsonNode)Finder(d, x.Store, Host(r))).ToArray()) }
            });
        });
    }

    static double Km(double lat1, double lon1, double lat2, double lon2)
    {
        double rad(double deg) => deg * Math.PI / 180;
        double a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lon2 - lon1) / 2), 2);
        return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }

    static string[] Hours(JsonObject s, int day) => s["hours"]?[Days[day]]?.AsArray().Select(S).ToArray();

    static string Number(double v) => v.ToString(CultureInfo.InvariantCulture);

    static JsonObject Finder(BackendData d, JsonObject s, string host)
    {
        var days = new JsonObject();
        for (int i = 0; i < 7; i++)
            if (Hours(s, i) is { } h) days[Days[i]] = new JsonObject { ["start"] = h[0], ["end"] = h[1] };
        var phone = S(s["phone"]).Split(' ');
        var fax = S(s["fax"]).Split(' ');
        var open = Hours(s, 0) is { } mo ? $"Mo-Sa {mo[0]}-{mo[1]} Uhr" : "geschlossen";
        JsonObject fuels = null;
        if (s["fuel"] is JsonObject f)
        {
            fuels = (JsonObject)f.DeepClone();
            fuels["datum"] = Date(DateTime.Today.AddHours(6));
        }
        return new JsonObject
        {
            ["href"] = $"{host}/webservices/storeInformation?bkz={S(s["bkz"])}",
            ["bkz"] = S(s["bkz"]), ["mms_bkz"] = S(s["bkz"]), ["region_vr"] = S(s["region"]), ["region_d"] = S(s["region"]), ["region_regional"] = S(s["region"]),
            ["telefax"] = fax[^1], ["strasse"] = S(s["street"]), ["plz"] = S(s["zip"]), ["ort"] = S(s["city"]), ["vorwahl"] = phone[0],
            ["breite"] = Number(Num(s["lat"])), ["laenge"] = Number(Num(s["lng"])), ["telefon"] = phone[^1], ["name"] = S(s["name"]),
            ["markt"] = S(s["name"]), ["markt_anzeige"] = B(s["closed"]) ? "0" : "1", ["telefon_vw"] = $"({phone[0]}) {phone[^1]}", ["telefax_vw"] = fax[0],
            ["oeffnung"] = B(s["closed"]) ? "geschlossen" : open, ["oeffnung_einzeltage_json"] = days.ToJsonString(), ["oeffnung_einzeltage"] = days,
            ["kraftstoffe"] = fuels, ["sonderoeffnungszeiten"] = new JsonArray()
        };
    }

    static JsonObject Information(BackendData d, JsonObject s, string host)
    {
        long bkz = long.Parse(S(s["bkz"]));
        var street = S(s["street"]);
        int cut = street.LastIndexOf(' ');
        var gf = s["gf"].AsArray().Select(S).ToArray();
        var store = new JsonObject
        {
            ["bkz"] = bkz, ["bkzWe"] = bkz, ["mmsBkz"] = bkz, ["pid"] = bkz, ["uid"] = bkz, ["regionRegional"] = long.Parse(S(s["region"])), ["storeGroup"] = 1,
            ["storeName"] = S(s["name"]), ["storeNameWithBkz"] = $"{S(s["name"])} ({bkz})", ["longStoreTitle"] = $"{S(s["name"])}, {street}, {S(s["zip"])} {S(s["city"])}",
            ["leadingStoreName"] = "renbetro", ["trailingStoreName"] = S(s["city"]), ["alternateTitle"] = S(s["city"]), ["storeType"] = B(s["closed"]) ? "geschlossen" : "Markt",
            ["street"] = street, ["streetName"] = street[..cut], ["streetNumber"] = street[(cut + 1)..], ["streetEncoded"] = Uri.EscapeDataString(street),
            ["zipCode"] = S(s["zip"]), ["zipCodeEncoded"] = S(s["zip"]), ["city"] = S(s["city"]), ["cityEncoded"] = Uri.EscapeDataString(S(s["city"])),
            ["latitude"] = Num(s["lat"]), ["longitude"] = Num(s["lng"]), ["dialingCode"] = S(s["phone"]).Split(' ')[0], ["phone"] = S(s["phone"]), ["fax"] = S(s["fax"]),
            ["gfFirstname"] = gf[0], ["gfLastname"] = gf[1], ["gfSalutation"] = gf[2], ["gfPossibleSalutations"] = new JsonObject { ["mr"] = "Herr", ["mrs"] = "Frau" },
            ["doesGfExists"] = true, ["driveStore"] = false, ["isBigBangStore"] = false, ["marketHallStore"] = false, ["removeGfImage"] = false,
            ["seoName"] = S(s["city"]).ToLowerInvariant(), ["seoUrlRelative"] = $"/maerkte/{S(s["city"]).ToLowerInvariant()}-{bkz}",
            ["storeImage"] = $"{host}/images/leaflets/{bkz}-hz-{ISOWeek.GetYear(d.Monday)}{ISOWeek.GetWeekOfYear(d.Monday):00}-0.png"
        };
        for (int i = 0; i < 7; i++)
        {
            var h = Hours(s, i);
            store[DayNames[i] + "Start"] = h?[0] ?? "";
            store[DayNames[i] + "End"] = h?[1] ?? "";
        }
        JsonObject petrol = null;
        if (s["fuel"] is JsonObject f)
        {
            long stamp = new DateTimeOffset(DateTime.Today.AddHours(6)).ToUnixTimeSeconds();
            petrol = new JsonObject
            {
                ["id"] = $"ts-{bkz}", ["street"] = street, ["city"] = S(s["city"]), ["postcode"] = S(s["zip"]),
                ["fuel"] = new JsonArray(f.Select(p => (JsonNode)new JsonObject { ["name"] = p.Key, ["timestamp"] = stamp, ["value"] = S(p.Value).Replace(".", "") }).ToArray())
            };
        }
        return new JsonObject
        {
            ["store"] = store,
            ["departmentOpenings"] = new JsonArray(),
            ["announcements"] = new JsonArray(),
            ["petrolstation"] = petrol,
            ["departments"] = new JsonArray(s["departments"].AsArray().Select(x => (JsonNode)new JsonObject { ["headline"] = S(x["headline"]), ["description"] = S(x["description"]) }).ToArray()),
            ["services"] = new JsonArray(s["services"].AsArray().Select(x => (JsonNode)new JsonObject
                { ["name"] = S(x["name"]), ["serviceTextDesktop"] = S(x["text"]), ["type"] = new JsonObject { ["title"] = S(x["name"]) } }).ToArray()),
            ["concessionaires"] = new JsonArray(s["partners"].AsArray().Select(x => (JsonNode)new JsonObject
                { ["title"] = S(x["title"]), ["type"] = new JsonObject { ["title"] = S(x["type"]) } }).ToArray())
        };
    }
}
