// Stand-in for the app backend: the routes of 001's Refit interfaces (VelreVel.AppBackend.Api.Interfaces), all under /api/v1,
// guarded by the X-API-Authorization header (Base64 of the configured AuthToken).
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;
using static Backend.BackendData;

namespace Backend;

static class AppBackendRoutes
{
    public static void Map(WebApplication app, BackendData d, string token)
    {
        var expected = string.IsNullOrEmpty(token) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
        var api = app.MapGroup("/api/v1").AddEndpointFilter(async (ctx, next) =>
            expected != null && ctx.HttpContext.Request.Headers["X-API-Authorization"] == expected ? await next(ctx) : Results.Unauthorized());

        // Ads
        api.MapPost("/Ads", ([FromBody] JsonObject b, HttpRequest r) =>
        {
            var store = d.Store(S(b["storeBkz"]));
            if (store == null) return Results.NotFound();
            var now = DateTime.Now;
            var ads = d.Ads.OfType<JsonObject>().Where(a => Advertises(store) && now < D(store["adsCutOff"])
                && Same(a["position"], b["position"]) && Same(a["appId"], b["appId"]) && Valid(a, now)
                && (a["_stores"].AsArray().Count == 0 || a["_stores"].AsArray().Any(s => S(s) == S(store["bkz"]))));
            return Results.Json(new JsonArray(ads.Select(a => Out(a, Lang(S(b["langCode"])), Host(r))).ToArray()));
        });

        // AppConfig: this server is the catalogue, store-info, store-search, offers and AaaS host
        api.MapGet("/AppConfig/{appId}/{platform}", (string appId, string platform, HttpRequest r) =>
        {
            if (!Knows(d, appId, platform)) return Results.NotFound();
            var c = (JsonObject)d.AppConfig.DeepClone();
            c["appId"] = appId;
            c["platform"] = platform;
            foreach (var key in new[] { "offersServiceBaseUrl", "catalogServiceBaseUrl", "storeInfoServiceBaseUrl", "storeSearchServiceBaseUrl", "aaaSBaseUrl" })
                c[key] = Host(r);
            return Results.Json(c);
        });

        // AppUser
        api.MapGet("/AppUser/{id}", (string id) => d.Users.TryGetValue(id, out var u) ? Results.Json(u) : Results.NotFound());
        api.MapPost("/AppUser/account", ([FromBody] JsonObject b) =>
        {
            var number = Reference(S(b["reference"]));
            if (number == null) return Results.BadRequest();
            return UserBy(d, "accountNumber", number) is { } u ? Results.Json(u) : Results.NotFound();
        });
        api.MapPost("/AppUser/request", ([FromBody] JsonObject b) =>
        {
            var number = Reference(S(b["reference"]));
            var key = S(b["referenceType"]) switch { "r" => "accountNumber", "o" => "oneSignalPlayerId", _ => null };
            if (number == null || key == null) return Results.BadRequest();
            var user = UserBy(d, key, number);
            if (user == null)
            {
                user = new JsonObject { ["id"] = Guid.NewGuid().ToString("N"), [key] = number, ["environment"] = "local", ["pushDevices"] = new JsonArray() };
                if (key == "oneSignalPlayerId") { user["pushDevices"].AsArray().Add(number); user["isOneSignalEnabled"] = true; }
                d.Users[S(user["id"])] = user;
            }
            return Results.Json(user);
        });
        api.MapPost("/AppUser", ([FromBody] JsonObject b) =>
        {
            var id = Guid.NewGuid().ToString("N");
            b["id"] = id;
            d.Users[id] = b;
            return Results.Text(id);
        });
        api.MapPut("/AppUser/{id}", (string id, [FromBody] JsonObject b) =>
        {
            if (!d.Users.ContainsKey(id)) return Results.NotFound();
            b["id"] = id;
            d.Users[id] = b;
            return Results.Text(id);
        });

        // Coupons: general ones plus those of the campaigns the user activated, valid now
        api.MapPost("/Coupon/get", ([FromBody] JsonObject b, HttpRequest r) =>
        {
            if (!CouponUser(d, b, out var user)) return Results.NotFound();
            var list = CouponsFor(d, user).Select(c =>
            {
                var o = (JsonObject)Out(c, Lang(r.Query["langCode"]), Host(r));
                o["appUserId"] = S(user?["id"]);
                o["accountNumber"] = S(user?["accountNumber"]);
                o["isRedeemed"] = false;
                return (JsonNode)o;
            });
            return Results.Json(new JsonArray(list.ToArray()));
        });
        api.MapPost("/Coupon/getavailable", ([FromBody] JsonObject b) =>
            CouponUser(d, b, out var user)
                ? Results.Json(new { accountNumber = S(user?["accountNumber"]), timestamp = DateTime.Now, couponsAvailable = CouponsFor(d, user).Count() })
                : Results.NotFound());
        api.MapPost("/Coupon/view", ([FromBody] JsonObject b) =>
        {
            if (!CouponUser(d, b, out var user) || !d.Coupons.Any(c => S(c["id"]) == S(b["couponId"]))) return Results.NotFound();
            d.CouponViews.Enqueue((S(user?["id"]), S(b["couponId"]), DateTime.Now));
            return Results.Ok();
        });
        api.MapPost("/Coupon/manage", ([FromBody] JsonObject b) =>
        {
            var user = b["appUserId"] != null ? d.Users.GetValueOrDefault(Unbase64(S(b["appUserId"])) ?? "")
                : UserBy(d, "accountNumber", S(b["accountNumber"]));
            var campaign = S(b["couponCampaign"]);
            if (user == null || !d.Coupons.Any(c => S(c["_campaign"]) == campaign)) return Results.NotFound();
            d.Activations[(S(user["id"]), campaign)] = DateTime.Now;
            return Results.Ok();
        });

        // Employee: RecordA = Base64(staff number), RecordB = Base64(id)
        api.MapPost("/Employee", ([FromBody] JsonObject b) =>
        {
            string staffNo = Unbase64(S(b["recordA"])), id = Unbase64(S(b["recordB"]));
            if (staffNo == null || id == null) return Results.BadRequest();
            var staff = d.Staff.FirstOrDefault(s => S(s["staffNo"]) == staffNo.Trim());
            bool ok = staff != null && S(staff["id"]) == id.Trim();
            return Results.Json(new
            {
                isVerified = ok,
                message = ok ? "Mitarbeiter verifiziert" : staff == null ? "Personalnummer unbekannt" : "Personalnummer und ID passen nicht zusammen",
                timestamp = DateTime.UtcNow,
                firstname = ok ? S(staff["firstname"]) : null,
                lastname = ok ? S(staff["lastname"]) : null
            });
        });

        // Feed: items for the store, visible in the date range, heaviest first
        api.MapGet("/Feed/{bkz}", (string bkz, HttpRequest r) => Feed(d, bkz, r, "de"));
        api.MapGet("/Feed/translated/{bkz}", (string bkz, HttpRequest r) => Feed(d, bkz, r, Lang(r.Query["langCode"])));

        // Geofences
        api.MapGet("/Geofence", (HttpRequest r) => Results.Json(Out(d.Geofences, "de", Host(r))));
        api.MapPost("/Geofence/event", ([FromBody] JsonObject b) =>
        {
            if (!d.Geofences.Any(g => S(g["id"]) == S(b["geofenceId"]))) return Results.NotFound();
            // Refit sends enums by camelCase name; numbers are fine too
            int state = S(b["state"]) is { } st && int.TryParse(st, out var n) ? n
                : Array.IndexOf(["unknown", "entered", "exited", "linger"], S(b["state"])?.ToLowerInvariant().Replace("lingering", "linger"));
            if (state is < 0 or > 3) return Results.BadRequest();
            b["state"] = state;
            d.GeofenceEvents.Enqueue(b);
            return Results.Ok();
        });

        // Notice: the one active now for app and platform, else none
        api.MapGet("/Notice/{appId}/{platform}", (string appId, string platform, HttpRequest r) =>
            d.Notices.FirstOrDefault(n => S(n["appId"]) == appId && Same(n["platform"], platform) && Valid(n, DateTime.Now, "_from", "_till")) is { } n
                ? Results.Json(Out(n, "de", Host(r))) : Results.NoContent());

        // Offers: page N of the store's offers (50 a page), categories of a kind, offers of a category
        api.MapGet("/Offers/{bkz}", (string bkz, HttpRequest r) =>
        {
            var store = d.Store(bkz);
            if (store == null) return Results.NotFound();
            int page = int.TryParse(r.Query["page"], out var p) && p > 0 ? p : 1;
            return Results.Json(d.OffersResult(d.OffersOf(store).Skip((page - 1) * 50).Take(50), Lang(r.Query["langCode"]), Host(r)));
        });
        api.MapGet("/Offers/categories/{type}", (string type, HttpRequest r) =>
            d.Store(r.Query["bkz"]) is { } store && type is "food" or "nonfood"
                ? Results.Json(d.CategoriesResult(type, store, Lang(r.Query["langCode"]), Host(r))) : Results.NotFound());
        api.MapGet("/Offers/category/{categoryId}", (string categoryId, HttpRequest r) =>
            d.Store(r.Query["bkz"]) is { } store && d.Category(categoryId) != null
                ? Results.Json(d.OffersResult(d.OffersOf(store).Where(o => S(o["kategorie"]) == categoryId), Lang(r.Query["langCode"]), Host(r)))
                : Results.NotFound());

        // Push users and OneSignal sends
        api.MapGet("/Push/{id}", (string id) => d.PushUsers.TryGetValue(id, out var u) ? Results.Json(u) : Results.NotFound());
        api.MapPost("/Push", ([FromBody] JsonObject b) =>
        {
            var id = S(b["id"]) ?? Guid.NewGuid().ToString("N");
            b["id"] = id;
            return d.PushUsers.TryAdd(id, b) ? Results.Json(b, statusCode: 201) : Results.Conflict();
        });
        api.MapPut("/Push/{id}", (string id, [FromBody] JsonObject b) =>
        {
            if (!d.PushUsers.ContainsKey(id)) return Results.NotFound();
            b["id"] = id;
            d.PushUsers[id] = b;
            return Results.Ok();
        });
        api.MapDelete("/Push/{id}", (string id) => d.PushUsers.TryRemove(id, out _) ? Results.NoContent() : Results.NotFound());
        api.MapPost("/Push/send/onesignal", ([FromBody] JsonObject b) =>
        {
            var players = b["playerIds"]?.AsArray().Select(S).ToList() ?? [];
            if (players.Count == 0 || string.IsNullOrEmpty(S(b["templateId"]))) return Results.BadRequest();
            var known = players.Where(p => d.PushUsers.Values.Any(u => S(u["oneSignalPlayerId"]) == p)
                || d.Users.Values.Any(u => S(u["oneSignalPlayerId"]) == p || u["pushDevices"] is JsonArray a && a.Any(x => S(x) == p))).ToList();
            d.Notifications.Enqueue(new JsonObject
            {
                ["oneSignalAppId"] = S(b["oneSignalAppId"]), ["templateId"] = S(b["templateId"]),
                ["recipients"] = new JsonArray(known.Select(k => (JsonNode)k).ToArray()), ["sentAt"] = Date(DateTime.Now)
            });
            return Results.Json(new { recipients = known.Count });
        });

        // Stores: status of every store, or of one
        api.MapGet("/Stores", () => Results.Json(new JsonArray(d.Stores.OfType<JsonObject>().Select(s => (JsonNode)StoreInfo(s)).ToArray())));
        api.MapGet("/Stores/{id}", (string id) => d.Store(id) is { } s ? Results.Json(StoreInfo(s)) : Results.NotFound());

        // Versions and device infos
        api.MapGet("/Version", () => Results.Json(d.Versions));
        api.MapPost("/Version", ([FromBody] JsonObject b) =>
        {
            if (new[] { "appId", "versionNumber", "buildNumber", "platform", "deviceId" }.Any(k => string.IsNullOrEmpty(S(b[k])))) return Results.BadRequest();
            if (string.IsNullOrEmpty(S(b["id"]))) b["id"] = Guid.NewGuid().ToString("N");
            b["timestamp"] ??= Date(DateTime.Now);
            d.Devices[S(b["deviceId"])] = b;
            return Results.Json(b);
        });
        api.MapGet("/Version/{appId}/{platform}", (string appId, string platform) =>
            d.Versions.Where(v => S(v["appId"]) == appId && Same(v["platform"], platform) && D(v["releaseDate"]) <= DateTime.Now)
                .MaxBy(v => int.Parse(S(v["buildNumber"]))) is { } latest ? Results.Json(new JsonArray(latest.DeepClone())) : Results.NotFound());
        api.MapGet("/Version/{id}", (string id) =>
            d.Versions.FirstOrDefault(v => S(v["id"]) == id) is { } v ? Results.Json(new JsonArray(v.DeepClone())) : Results.NotFound());
    }

    static bool Same(JsonNode a, JsonNode b) => string.Equals(S(a), S(b), StringComparison.OrdinalIgnoreCase);

    static bool Same(JsonNode a, string b) => string.Equals(S(a), b, StringComparison.OrdinalIgnoreCase);

    static bool Knows(BackendData d, string appId, string platform) =>
        d.Apps.Any(a => S(a["appId"]) == appId && a["platforms"].AsArray().Any(p => Same(p, platform)));

    static JsonObject UserBy(BackendData d, string key, string value) =>
        value == null ? null : d.Users.Values.FirstOrDefault(u => S(u[key]) == value);

    /// <summary>The number inside a user reference: Base64 of 10 random digits + number + 10 random digits.</summary>
    static string Reference(string reference) =>
        Unbase64(reference) is { Length: > 20 } s && s[..10].All(char.IsDigit) && s[^10..].All(char.IsDigit) ? s[10..^10] : null;

    /// <summary>The user of an AppUserBasedRequest (appUserId = Base64 of the id); none given is fine, an unknown one is not.</summary>
    static bool CouponUser(BackendData d, JsonObject b, out JsonObject user)
    {
        user = null;
        var id = S(b["appUserId"]);
        return string.IsNullOrEmpty(id) || d.Users.TryGetValue(Unbase64(id) ?? "", out user);
    }

    static IEnumerable<JsonObject> CouponsFor(BackendData d, JsonObject user) => d.Coupons.OfType<JsonObject>().Where(c => Valid(c, DateTime.Now)
        && (c["_campaign"] == null || user != null && d.Activations.ContainsKey((S(user["id"]), S(c["_campaign"])))));

    static IResult Feed(BackendData d, string bkz, HttpRequest r, string lang)
    {
        var store = d.Store(bkz);
        if (store == null) return Results.NotFound();
        if (!DateTime.TryParse(r.Query["dateStart"], System.Globalization.CultureInfo.InvariantCulture, out var start)
            || !DateTime.TryParse(r.Query["dateEnd"], System.Globalization.CultureInfo.InvariantCulture, out var end))
            return Results.BadRequest();
        var items = d.Feed.OfType<JsonObject>().Where(f => !B(f["isPreview"]) && D(f["visibleFrom"]) <= end && D(f["visibleTill"]) >= start
                && (f["stores"].AsArray().Count == 0 || f["stores"].AsArray().Any(s => S(s) == S(store["bkz"]))))
            .OrderByDescending(f => Num(f["weight"]));
        return Results.Json(new JsonArray(items.Select(f => Out(f, lang, Host(r))).ToArray()));
    }

    static JsonObject StoreInfo(JsonObject s) => new()
    {
        ["id"] = $"store-{S(s["bkz"])}",
        ["storeId"] = S(s["bkz"]),
        ["name"] = S(s["name"]),
        ["displayName"] = $"{S(s["city"])}, {S(s["street"])}",
        ["isClosed"] = B(s["closed"]),
        ["isNotAdvertising"] = B(s["noAds"]),
        ["adsCutOffDate"] = S(s["adsCutOff"])
    };
}
