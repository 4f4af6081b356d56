/*
 * Android renderer for the shared CustomWebView element. It configures the native WebView once the
 * element is attached, and again each time the window's focus changes, then raises LinkClicked.
 * Both passes set the same flags: no zoom, no caching, JavaScript and DOM storage on, transparent
 * background and media autoplay. The focus pass sets a shorter user-agent string, so after any
 * focus change the page sees that one.
 */
using Android.Content;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System;

[assembly: ExportRenderer(typeof(BrivoLor.CustomWebView), typeof(BrivoLor.Droid.CustomWebView))]
namespace BrivoLor.Droid
{
    public class CustomWebView : WebViewRenderer
    {
        /// <summary>
        /// LinkClicked fires with empty EventArgs at the end of both OnElementChanged and
        /// OnWindowFocusChanged, not on navigation, and it fires even when no native control
        /// exists.
        /// </summary>
        public event OnLinkClicked LinkClicked;
        public delegate void OnLinkClicked(object sender, EventArgs e);

        public CustomWebView(Context context) : base(context)
        {
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            // Control is null until the base renderer has made the native view; the settings block
            // is then skipped, but the event below still fires.
            if (Control != null)
            {
                // This string lacks the trailing fields of the one set in OnElementChanged, and
                // since it is applied on every focus change it replaces that one.
                string useragent = "Mozilla/5.0 (Linux; Android 7.1.2; AFTMM Build/NS6268; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/70.0.3538.110 Mobile Safari/537.36;";

                Control.Settings.BuiltInZoomControls = false;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.LoadWithOverviewMode = false;
                Control.Settings.UseWideViewPort = false;
                Control.Settings.UserAgentString = useragent;
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                // With the app cache off and NoCache mode, each load is fetched from the network
                // rather than from a stored copy.
                Control.Settings.SetAppCacheEnabled(false);
                Control.Settings.CacheMode = Android.Webkit.CacheModes.NoCache;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;
                Control.Settings.AllowContentAccess = true;
                Control.Settings.AllowFileAccessFromFileURLs = false;
                Control.Settings.JavaScriptEnabled = true;
                // Lets the page start audio or video from script without a user tap.
                Control.Settings.MediaPlaybackRequiresUserGesture = false;
                // A secure page may not load insecure media and scripts; such content is blocked.
                Control.Settings.MixedContentMode = Android.Webkit.MixedContentHandling.NeverAllow;
                Control.Settings.SetEnableSmoothTransition(true);
                Control.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
                Control.Settings.DomStorageEnabled = true;

            }

            // Raised on every focus change, whether hasWindowFocus is true or false.
            LinkClicked?.Invoke(this, new EventArgs());

            base.OnWindowFocusChanged(hasWindowFocus);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            // The base call makes the native view, so the settings apply when the element is attached.
            base.OnElementChanged(e);
            // When there is no native view, only the event below fires.
            if (Control != null)
            {
                string useragent = "Mozilla/5.0 (Linux; Android 7.1.2; AFTMM Build/NS6268; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/70.0.3538.110 Mobile Safari/537.36; 22HBG; Sample Vendor";

                Control.Settings.BuiltInZoomControls = false;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.LoadWithOverviewMode = false;
                Control.Settings.UseWideViewPort = false;
                Control.Settings.UserAgentString = useragent;
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.Settings.SetAppCacheEnabled(false);
                Control.Settings.CacheMode = Android.Webkit.CacheModes.NoCache;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;
                Control.Settings.AllowContentAccess = true;
                Control.Settings.AllowFileAccessFromFileURLs = false;
                Control.Settings.JavaScriptEnabled = true;
                Control.Settings.MediaPlaybackRequiresUserGesture = false;
                Control.Settings.MixedContentMode = Android.Webkit.MixedContentHandling.NeverAllow;
                Control.Settings.SetEnableSmoothTransition(true);
                Control.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);

                Control.Settings.DomStorageEnabled = true;


            }

            // Fires on every element change, whatever e holds.
            LinkClicked?.Invoke(this, new EventArgs());
        }
    }
}
