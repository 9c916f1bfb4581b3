/*
 * An empty subclass that exposes the Android resource designer's members under this library's
 * namespace.
 */
namespace VelreVel.AppBackend;
public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
    public Resource()
    {
    }
}
