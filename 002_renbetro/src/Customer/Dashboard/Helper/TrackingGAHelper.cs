/*
 * Appends tracking parameters to a URL unless they are already present.
 */
namespace renbetro.Customer.Dashboard.Helper
{
    public class TrackingGAHelper
    {
        public static string AppendParameters(string urlWithOutParameter)
        {
            if (string.IsNullOrEmpty(urlWithOutParameter))
            {
                return urlWithOutParameter;
            }

            // Adding the parameters again would duplicate them, so a URL that already has them is
            // returned unchanged.
            if (urlWithOutParameter.Contains("utm_source=real"))
            {
                return urlWithOutParameter;
            }

            string url;
            // For example, "/promo" becomes "/promo?utm_source=real&utm_medium=app", and
            // "/promo?a=1" becomes "/promo?a=1&utm_source=real&utm_medium=app".
            if (urlWithOutParameter.Contains("?"))
            {
                url = urlWithOutParameter + "&utm_source=real";
                url += "&utm_medium=app";
            }
            else
            {
                url = urlWithOutParameter + "?utm_source=real";
                url += "&utm_medium=app";
            }

            return url;
        }
    }
}
