using _Microsoft.Android.Resource.Designer;
namespace renbetro {
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
        public Resource() {
        }
    }
}
