// Stands in for the platform (Android) that starts a MAUI app: it calls MauiProgram.CreateMauiApp(), takes the Application
// registered by UseMauiApp<App>, creates its window, calls OnStart, prints the page the window shows and exits.
using Microsoft.Extensions.DependencyInjection;

var mauiApp = renbetro.MauiProgram.CreateMauiApp();
var app = mauiApp.Services.GetRequiredService<Application>();
var window = app.CreateWindowForHost();
app.SendStart();
await Task.Delay(1000); // the app publishes its finished-launching event 500 ms after OnStart

var page = window.Page;
Console.WriteLine($"Page: {page.GetType().FullName}");
if (!string.IsNullOrEmpty(page.Title))
    Console.WriteLine($"Title: {page.Title}");
foreach (var element in page.Descendants())
{
    var text = element switch
    {
        Label { FormattedText: not null } label => string.Concat(label.FormattedText.Spans.Select(s => s.Text)),
        Label label => label.Text,
        Button button => button.Text,
        _ => null
    };
    if (!string.IsNullOrWhiteSpace(text) && (element as VisualElement)?.IsVisible != false)
        Console.WriteLine($"{element.GetType().Name}: {text}");
}
return 0;
