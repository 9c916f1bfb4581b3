// Placeholder until the UI issue lands: Track logs through ILogger<App>. Goes with the "UI files kept out" list in renbetro.csproj.
namespace renbetro;

public partial class App { }
