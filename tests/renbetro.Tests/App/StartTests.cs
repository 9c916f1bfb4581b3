using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using renbetro.Customer.ShoppingList.Views;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Features.Alerts.Views;
using renbetro.Features.CouponCenter.Views;
using Xunit;

namespace renbetro.Tests.App;

[Collection("app")]
public class StartTests(AppFixture app)
{
    [Fact]
    public async Task Start_shows_the_closing_down_page_with_its_texts_and_opens_the_website()
    {
        // At start the window shows the closing-down page.
        var page = Assert.IsType<ClosingDownPage>(app.Window.Page);
        var texts = page.Descendants().OfType<Label>().Select(l => l.Text).ToList();
        Assert.Contains("Liebe Kunden!", texts);

        // The command is read by reflection, so the test does not depend on the view model's type.
        var open = (IAsyncRelayCommand)page.BindingContext.GetType().GetProperty("OpenWebsiteCommand").GetValue(page.BindingContext);
        await open.ExecuteAsync(null);
        Assert.Contains(DeviceRequests.Log, l => l.StartsWith("Browser") && l.Contains("https://www.supermarket.example"));
    }

    [Fact]
    public void Every_registered_page_and_view_model_resolves_and_loads_its_xaml()
    {
        // The app opens these with `new` and their model (or view model); it never asks the container for them.
        var openedWithNew = new[] { typeof(CouponDetailsPage), typeof(ShoppingListPage), typeof(WeeklyOffersOverviewPage) };
        var isService = app.Services.GetRequiredService<IServiceProviderIsService>();
        var types = typeof(MauiProgram).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && isService.IsService(t) && !openedWithNew.Contains(t)
                        && (typeof(Page).IsAssignableFrom(t) || t.Name.EndsWith("ViewModel")))
            .ToList();
        // Guards against a filter that matches nothing, which would pass the loop trivially.
        Assert.True(types.Count > 30, $"only {types.Count} pages and view models registered");
        foreach (var type in types)
            Assert.NotNull(app.Services.GetService(type));
    }
}
