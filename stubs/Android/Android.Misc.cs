// Stand-in for the rest of Mono.Android that the app names: Android.Webkit's web view and its
// settings, Android.Graphics' Color, Android.Widget's Toast and Android.Runtime's attributes.
using System;
using Android.Content;

namespace Android.Webkit
{
    /// <summary>Holds the settings; the renderer makes the loads.</summary>
    public class WebView : Views.View
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();

        public void SetBackgroundColor(Graphics.Color color) { }
    }

    /// <summary>Starts with Android's defaults where they differ from the app's settings; the methods
    /// change nothing the stand-in uses.</summary>
    public class WebSettings
    {
        public enum RenderPriority { High = 1 }

        public string UserAgentString { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public CacheModes CacheMode { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool AllowContentAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; }
        public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
        public bool DomStorageEnabled { get; set; }

        public void SetAppCacheEnabled(bool flag) { }
        public void SetEnableSmoothTransition(bool enable) { }
        public void SetRenderPriority(RenderPriority priority) { }
    }

    public enum CacheModes { NoCache = 2 }

    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1 }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Transparent => default;
    }
}

namespace Android.Widget
{
    public class Toast { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>Ids are fixed at build time here; there is no library resource to renumber.</summary>
        public static void UpdateIdValues() { }
    }
}
