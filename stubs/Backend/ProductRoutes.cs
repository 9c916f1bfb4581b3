// Stand-in for the barcode lookups of 002's BarcodeSearchComponent: the AaaS product search (IAAASRequest, JSON) and the
// opengtindb fallback (IGTINRequest, "key=value" lines).
using System.Text.Json.Nodes;
using static Backend.BackendData;

namespace Backend;

static class ProductRoutes
{
    public static void Map(WebApplication app, BackendData d)
    {
        IResult Search(HttpRequest r, string ean)
        {
            var q = (ean ?? First(r, "ean", "eanOrName", "barcode", "query", "q") ?? "").Trim();
            if (q.Length == 0) return Results.BadRequest();
            var found = d.Products.OfType<JsonObject>().Where(p => S(p["ean"]) == q
                || !q.All(char.IsDigit) && S(p["titel"]).Contains(q, StringComparison.OrdinalIgnoreCase));
            return Results.Json(new JsonObject
            {
                ["status"] = "ok",
                ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                ["result"] = new JsonArray(found.Select(p => p.DeepClone()).ToArray())
            });
        }

        app.MapGet("/webservices/product/searchbyeanorname", (HttpRequest r) => Search(r, null));
        app.MapGet("/webservices/product/searchbyeanorname/{ean}", (string ean, HttpRequest r) => Search(r, ean));

        // opengtindb answers GET /?ean=..&cmd=query&queryid=..; a bare /?ean=.. is the AaaS search
        app.MapGet("/", (HttpRequest r) =>
        {
            if (string.IsNullOrEmpty(r.Query["cmd"]))
                return string.IsNullOrEmpty(r.Query["ean"]) ? Results.Text("renbetro server stand-in\n") : Search(r, null);
            if (r.Query["cmd"] != "query" || string.IsNullOrEmpty(r.Query["queryid"])) return Results.Text("error=5\n");
            var p = d.Gtin.Concat(d.Products).FirstOrDefault(x => S(x["ean"]) == r.Query["ean"]);
            if (p == null) return Results.Text("error=1\n---\n");
            return Results.Text($"error=0\n---\nname={S(p["name"] ?? p["titel"])}\ndetailname={S(p["detailname"] ?? p["text_intro"])}\n"
                + $"vendor={S(p["vendor"])}\norigin={S(p["origin"])}\n---\n");
        });
    }

    static string First(HttpRequest r, params string[] keys) =>
        keys.Select(k => r.Query[k].ToString()).FirstOrDefault(v => !string.IsNullOrEmpty(v));
}
