// Stand-in servers' data: the seed (data/*.json, dates relative to this week) and the in-memory state they keep.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend;

public sealed class BackendData
{
    /// <summary>Monday 00:00 of the week the server started in; "@N" in the seed means this day + N days.</summary>
    public DateTime Monday { get; } = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

    public JsonArray Stores, Leaflets, Categories, Offers, Coupons, Feed, Ads, Apps, Notices, Versions, Geofences, Staff, Products, Gtin;
    public JsonObject AppConfig;

    public ConcurrentDictionary<string, JsonObject> Users { get; } = new();
    public ConcurrentDictionary<string, JsonObject> PushUsers { get; } = new();
    public ConcurrentDictionary<string, JsonObject> Devices { get; } = new();
    public ConcurrentDictionary<(string User, string Campaign), DateTime> Activations { get; } = new();
    public ConcurrentQueue<(string User, string Coupon, DateTime At)> CouponViews { get; } = new();
    public ConcurrentQueue<JsonObject> GeofenceEvents { get; } = new();
    public ConcurrentQueue<JsonObject> Notifications { get; } = new();

    public BackendData()
    {
        Stores = (JsonArray)Load("stores");
        Leaflets = (JsonArray)Load("leaflets");
        var offers = Load("offers");
        Categories = offers["categories"].AsArray();
        Offers = offers["offers"].AsArray();
        Coupons = (JsonArray)Load("coupons");
        Feed = (JsonArray)Load("feed");
        Ads = (JsonArray)Load("ads");
        var misc = Load("misc");
        (Apps, Notices, Versions, Geofences, Staff, Products, Gtin) = (A(misc, "apps"), A(misc, "notices"), A(misc, "versions"),
            A(misc, "geofences"), A(misc, "staff"), A(misc, "products"), A(misc, "gtin"));
        AppConfig = misc["appConfig"].AsObject();
        foreach (var u in A(misc, "users").OfType<JsonObject>())
            Users[S(u["id"])] = (JsonObject)u.DeepClone();
    }

    static JsonArray A(JsonNode n, string key) => n[key].AsArray();

    JsonNode Load(string name)
    {
        using var stream = typeof(BackendData).Assembly.GetManifestResourceStream($"data/{name}.json");
        var node = JsonNode.Parse(stream);
        Resolve(node);
        return node;
    }

    // "@N" -> Monday of this week + N days, as a local date-time string
    void Resolve(JsonNode n)
    {
        if (n is JsonObject o)
            foreach (var key in o.Select(p => p.Key).ToList()) { if (Relative(o[key]) is string d) o[key] = d; else Resolve(o[key]); }
        else if (n is JsonArray a)
            for (int i = 0; i < a.Count; i++) { if (Relative(a[i]) is string d) a[i] = d; else Resolve(a[i]); }
    }

    string Relative(JsonNode n) => n is JsonValue v && v.GetValueKind() == JsonValueKind.String && Regex.Match((string)v, @"^@(-?\d+)$") is { Success: true } m
        ? Date(Monday.AddDays(int.Parse(m.Groups[1].Value))) : null;

    public static string Date(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    public static DateTime D(JsonNode n) => DateTime.Parse(S(n), CultureInfo.InvariantCulture);

    public static string S(JsonNode n) => n is JsonValue v && v.GetValueKind() == JsonValueKind.String ? (string)v : n?.ToJsonString();

    public static bool B(JsonNode n) => n is JsonValue v && v.TryGetValue<bool>(out var b) && b;

    public static double Num(JsonNode n) => n is JsonValue v && v.TryGetValue<double>(out var d) ? d : double.Parse(S(n), CultureInfo.InvariantCulture);

    public static bool Valid(JsonNode n, DateTime at, string from = "validFrom", string till = "validTill") => D(n[from]) <= at && at < D(n[till]);

    /// <summary>Language from a langCode ("en-GB" -> "en"); none -> German.</summary>
    public static string Lang(string code) => code?.Trim() is { Length: >= 2 } c ? c[..2].ToLowerInvariant() : "de";

    /// <summary>The node as sent: texts {"de":..,"en":..} in the language (German if missing), "~/" as this host, no "_" keys.</summary>
    public static JsonNode Out(JsonNode n, string lang, string host) => n switch
    {
        JsonObject o when o.Count > 0 && o.ContainsKey("de") && o.All(p => p.Key.Length == 2) => JsonValue.Create(S(o[lang] ?? o["de"])),
        JsonObject o => new JsonObject(o.Where(p => !p.Key.StartsWith('_')).Select(p => KeyValuePair.Create(p.Key, Out(p.Value, lang, host)))),
        JsonArray a => new JsonArray(a.Select(x => Out(x, lang, host)).ToArray()),
        JsonValue v when v.GetValueKind() == JsonValueKind.String && ((string)v).StartsWith("~/") => JsonValue.Create(host + ((string)v)[1..]),
        _ => n?.DeepClone()
    };

    public static string Host(HttpRequest r) => $"{r.Scheme}://{r.Host}";

    public static string Unbase64(string s)
    {
        try { return s == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
        catch (FormatException) { return null; }
    }

    public JsonObject Store(string bkz) =>
        Stores.OfType<JsonObject>().FirstOrDefault(s => S(s["bkz"]).TrimStart('0') == (bkz ?? "").Trim().TrimStart('0'));

    /// <summary>A store shows leaflets, offers and ads only while it is open and advertising.</summary>
    public static bool Advertises(JsonObject store) => !B(store["closed"]) && !B(store["noAds"]);

    public JsonObject Category(string id) => Categories.OfType<JsonObject>().FirstOrDefault(c => S(c["id"]) == id);

    public IEnumerable<JsonObject> OffersOf(JsonObject store) => Advertises(store) ? Offers.OfType<JsonObject>() : [];

    public JsonObject Offer(JsonObject o, string lang, string host)
    {
        var r = (JsonObject)Out(o, lang, host);
        r["href"] = $"{host}/realangebote/kategorien/{S(o["kategorie"])}/angebote.json";
        r["typ"] = S(Category(S(o["kategorie"]))?["typ"]);
        foreach (var key in new[] { "bildstandard", "bildextra", "bildslider", "bildmobil", "bildmobil_small" }) r[key] = $"{host}/images/offers/{S(o["id"])}.png";
        r["kw"] = ISOWeek.GetWeekOfYear(Monday).ToString();
        r["jahr"] = ISOWeek.GetYear(Monday).ToString();
        return r;
    }

    public JsonObject OffersResult(IEnumerable<JsonObject> offers, string lang, string host) => new()
    {
        ["stat"] = "ok",
        ["timestamp"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
        ["result"] = new JsonObject { ["angebote"] = new JsonArray(offers.Select(o => (JsonNode)Offer(o, lang, host)).ToArray()) }
    };

    /// <summary>The categories of a kind ("food"/"nonfood") that have offers in the store, with their count.</summary>
    public JsonObject CategoriesResult(string kind, JsonObject store, string lang, string host)
    {
        var list = new JsonArray();
        foreach (var c in Categories.OfType<JsonObject>().Where(c => S(c["typ"]) == kind))
        {
            int count = OffersOf(store).Count(o => S(o["kategorie"]) == S(c["id"]));
            if (count == 0) continue;
            var r = (JsonObject)Out(c, lang, host);
            r["href"] = $"{host}/realangebote/kategorien/{S(c["id"])}/angebote.json";
            r["parent"] = "0";
            r["icon_url"] = $"{host}/images/categories/{S(c["id"])}.png";
            r["mobile_ad_image"] = $"{host}/images/categories/{S(c["id"])}.png";
            r["mobile_ad_url"] = $"{host}/realangebote/kategorien/{S(c["id"])}/";
            r["count_offers"] = count.ToString();
            r["anchor"] = $"#kategorie-{S(c["id"])}";
            list.Add(r);
        }
        return new JsonObject { ["stat"] = "ok", ["timestamp"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["result"] = new JsonObject { ["kategorien"] = list } };
    }
}
