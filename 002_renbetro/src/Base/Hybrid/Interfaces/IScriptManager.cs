namespace renbetro.Base.Hybrid.Interfaces;

/// <summary>Follows the page a HybridView shows.</summary>
public interface IScriptManager
{
    string CurrentUrl { get; set; }

    event EventHandler SiteLoaded;
}
