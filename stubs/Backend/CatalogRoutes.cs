// Stand-in for the catalogue host of 003 (QualaLia.Interfaces.IOffersService, IStoreCatalogService): leaflets of a week,
// offers by leaflet page and by category, categories, and the page, offer and category images (tiny PNGs drawn here).
using System.Globalization;
using System.IO.Compression;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static Backend.BackendData;

namespace Backend;

static class CatalogRoutes
{
    public static void Map(WebApplication app, BackendData d)
    {
        // offers of a store, of one leaflet page when filters = {"filters":{"seite":N}}
        app.MapGet("/realangebote.json", (HttpRequest r) =>
        {
            if (d.Store(r.Query["bkz"]) is not { } store) return Results.NotFound();
            int? page = null;
            if (!string.IsNullOrEmpty(r.Query["filters"]))
            {
                try { page = (int?)JsonNode.Parse(r.Query["filters"].ToString())?["filters"]?["seite"]; }
                catch (Exception) { return Results.BadRequest(); }
            }
            return Results.Json(d.OffersResult(d.OffersOf(store).Where(o => page == null || S(o["seite"]) == page.ToString()), "de", Host(r)));
        });
        app.MapGet("/realangebote/kategorien/{categoryId}/angebote.json", (string categoryId, HttpRequest r) =>
            d.Store(r.Query["bkz"]) is { } store && d.Category(categoryId) != null
                ? Results.Json(d.OffersResult(d.OffersOf(store).Where(o => S(o["kategorie"]) == categoryId), "de", Host(r))) : Results.NotFound());
        app.MapGet("/realangebote/typen/{kind}/kategorien.json", (string kind, HttpRequest r) =>
            d.Store(r.Query["bkz"]) is { } store && kind is "food" or "nonfood" ? Results.Json(d.CategoriesResult(kind, store, "de", Host(r))) : Results.NotFound());

        // the leaflets of a store for this week, or for week=W-YYYY
        app.MapGet("/blaetterkatalog/webservice", (HttpRequest r) =>
        {
            if (string.IsNullOrEmpty(r.Query["pid"]) || d.Store(r.Query["bkz"]) is not { } store) return Results.NotFound();
            var monday = d.Monday;
            if (!string.IsNullOrEmpty(r.Query["week"]))
            {
                var m = Regex.Match(r.Query["week"].ToString(), @"^(\d{1,2})-(\d{4})$");
                if (!m.Success || int.Parse(m.Groups[1].Value) is < 1 or > 53) return Results.BadRequest();
                monday = ISOWeek.ToDateTime(int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value), DayOfWeek.Monday);
            }
            var leaflets = d.Leaflets.OfType<JsonObject>()
                .Where(l => Advertises(store) && d.Monday.AddDays(7 * Num(l["week"])) == monday).ToList();
            JsonArray Flyers(bool special) => new(leaflets.Where(l => B(l["special"]) == special).Select(l => (JsonNode)Flyer(l, store, monday, Host(r))).ToArray());
            return Results.Json(new JsonObject
            {
                ["Aktion"] = new JsonArray(),
                ["Handzettel"] = Flyers(false),
                ["Sonderbeilagen"] = Flyers(true),
                ["Infos"] = new JsonArray(new JsonObject
                {
                    ["week"] = ISOWeek.GetWeekOfYear(monday).ToString(), ["year"] = ISOWeek.GetYear(monday).ToString(), ["generation time"] = Date(DateTime.Now)
                })
            });
        });

        // images: leaflets/{bkz}-{leaflet}-{yyyyww}-{page from 0}.png, offers/{id}.png, categories/{id}.png, feed/{id}.png, ads/{id}.png
        app.MapGet("/images/{kind}/{file}", (string kind, string file) =>
        {
            var name = Path.GetFileNameWithoutExtension(file);
            bool known = kind switch
            {
                "leaflets" => Regex.Match(name, @"^(\w+)-(\w+)-\d{6}-(\d+)$") is { Success: true } m && d.Store(m.Groups[1].Value) != null
                    && d.Leaflets.Any(l => S(l["id"]) == m.Groups[2].Value && int.Parse(m.Groups[3].Value) < Num(l["pages"])),
                "offers" => d.Offers.Any(o => S(o["id"]) == name),
                "categories" => d.Category(name) != null,
                "feed" => d.Feed.Any(f => S(f["id"]) == name),
                "ads" => d.Ads.Any(a => S(a["id"]) == name),
                _ => false
            };
            return known && file.EndsWith(".png") ? Results.Bytes(Png(name), "image/png") : Results.NotFound();
        });
    }

    static JsonObject Flyer(JsonObject l, JsonObject store, DateTime monday, string host)
    {
        string week = ISOWeek.GetWeekOfYear(monday).ToString(), year = ISOWeek.GetYear(monday).ToString();
        string prefix = $"{S(store["bkz"])}-{S(l["id"])}-{year}{int.Parse(week):00}-";
        var f = new JsonObject
        {
            ["name"] = S(l["name"]), ["group"] = S(l["group"]), ["bkz"] = S(store["bkz"]),
            ["url"] = $"{host}/images/leaflets/{prefix}0.png", ["size"] = "600x800", ["pages"] = (int)Num(l["pages"]), ["width"] = 600, ["height"] = 800,
            ["imagesBaseURL"] = $"{host}/images/leaflets/", ["imagesFilePreFix"] = prefix, ["imagesFilePostFix"] = ".png", ["imagesFileSize"] = "600x800",
            ["imageIntroURL"] = $"{host}/images/leaflets/{prefix}0.png", ["webUrl"] = $"{host}/images/leaflets/{prefix}0.png", ["week"] = week
        };
        foreach (var (key, day) in new[] { ("validFrom", monday), ("validUntil", monday.AddDays(7).AddSeconds(-1)), ("displayFrom", monday.AddDays(-1)), ("displayUntil", monday.AddDays(6)) })
        {
            f[key + "Date"] = Date(day);
            f[key + "Week"] = ISOWeek.GetWeekOfYear(day).ToString();
            f[key + "WeekYear"] = ISOWeek.GetYear(day).ToString();
        }
        return f;
    }

    /// <summary>A small PNG of one colour taken from the name (so each page looks different).</summary>
    static byte[] Png(string name)
    {
        const int w = 30, h = 40;
        int hash = name.Aggregate(17, (a, c) => a * 31 + c);
        var raw = new byte[h * (1 + w * 3)];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                for (int c = 0; c < 3; c++) raw[y * (1 + w * 3) + 1 + x * 3 + c] = (byte)(hash >> (c * 8));
        using var idat = new MemoryStream();
        using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(raw);
        using var png = new MemoryStream();
        png.Write([0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A]);
        Chunk(png, "IHDR", [0, 0, 0, w, 0, 0, 0, h, 8, 2, 0, 0, 0]);
        Chunk(png, "IDAT", idat.ToArray());
        Chunk(png, "IEND", []);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        s.Write(BigEndian((uint)data.Length));
        s.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (var b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        s.Write(BigEndian(~crc));
    }

    static byte[] BigEndian(uint v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
}
