/*
 * WebView with two extra plain string properties, RequestedUrl and RequestedHtml.
 */
using Xamarin.Forms;

namespace BrivoLor
{
    public class CustomWebView : WebView
    {
        public string RequestedUrl { get; set; }
        public string RequestedHtml { get; set; }
    }
}
