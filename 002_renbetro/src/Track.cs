/*
 * Wraps logging in named helpers that each write one "[Method] Message" entry to the ILogger<App>
 * looked up from Ioc.Default on every call. These helpers work only after CreateMauiApp has handed
 * the built services to Ioc.Default.ConfigureServices. Most helpers log at Information level;
 * Failed and Warning log at Warning level.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace renbetro;
public static class Track
{
    static ILogger Logger => Ioc.Default.GetRequiredService<ILogger<App>>();

    public static void Action(string Method = "", string Message = "")
    {
        Logger.LogInformation($"[{Method}] {Message}");
    }

    public static void Command(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void Event(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    /// <summary>
    /// Logs at Trace rather than Information, with the exception attached. If looking up the logger
    /// or writing the entry throws, only that error's message is written to the console.
    /// </summary>
    public static void Exception(string Method, Exception Ex)
    {
        try
        {
            Logger.LogTrace(Ex, $"[{Method}] {Ex.Message}");
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    public static void Failed(string Method = "", string Message = "")
    {
        Warning(Method, Message);
    }

    public static void Info(string Method = "", string Message = "")
    {
        Logger.LogInformation($"[{Method}] {Message}");
    }

    public static void Navigation(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void NoResponse(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void State(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void Success(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void Time(string Method = "", string Message = "")
    {
        Info(Method, Message);
    }

    public static void Warning(string Method = "", string Message = "")
    {
        Logger.LogWarning($"[{Method}] {Message}");
    }
}
