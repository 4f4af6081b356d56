// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, the activity that loads the app and the
// web view renderer, joined to the real Xamarin.Forms package.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Ignores both arguments and only registers these services, an empty system resource
        /// dictionary and the exported renderers; the real Init also keeps the activity as its
        /// Android context.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>What Forms asks of the platform; calls nothing here makes are not supported.</summary>
        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            /// <summary>
            /// Runs the action at once on the calling thread, where Xamarin.Forms on Android posts
            /// it to the main looper.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, NamedSize.Title => 24,
                NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Subtitle => 16, _ => 18
            };

            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { NewElement = newElement; }

        public TElement NewElement { get; }
    }

    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>Attaches a renderer to each element that has one registered, then shows the page.</summary>
        protected void LoadApplication(Application application)
        {
            // Only web view renderers are made, added to the decor view in page order;
            // Xamarin.Forms gives every element a renderer.
            var page = application.MainPage;
            foreach (var element in page.Descendants())
            {
                var type = Registrar.Registered.GetHandlerType(element.GetType());
                if (!typeof(WebViewRenderer).IsAssignableFrom(type))
                    continue;
                var renderer = (WebViewRenderer)Activator.CreateInstance(type, this);
                Window.DecorView.AddView(renderer);
                renderer.SetElement((WebView)element);
            }
            page.SendAppearing();
        }
    }

    /// <summary>
    /// Loads each source its element is given: a real HTTP GET with the settings' user agent, whose
    /// end raises the element's Navigated (any HTTP answer is a success) before the load returns.
    /// </summary>
    public class WebViewRenderer : global::Android.Views.View, IWebViewDelegate
    {
        static readonly HttpClient Http = new HttpClient();

        public WebViewRenderer(Context context) : base(context) { }

        public global::Android.Webkit.WebView Control { get; private set; }

        public WebView Element { get; private set; }

        internal void SetElement(WebView element)
        {
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<WebView>(null, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            if (Control == null)
                Control = new global::Android.Webkit.WebView(Context);
            e.NewElement.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == WebView.SourceProperty.PropertyName)
                    Element.Source?.Load(this);
            };
            Element.Source?.Load(this);
        }

        /// <summary>
        /// Xamarin.Forms' renderer hands the address to the Android web view, which returns at once
        /// and loads in the background, unlike this blocking GET.
        /// </summary>
        public void LoadUrl(string url)
        {
            var result = WebNavigationResult.Success;
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.TryAddWithoutValidation("User-Agent", Control.Settings.UserAgentString);
                Http.Send(request).Dispose();
            }
            catch (Exception)
            {
                result = WebNavigationResult.Failure;
            }
            Console.WriteLine($"load {url}: {result}");
            ((IWebViewController)Element).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, Element.Source, url, result));
        }

        public void LoadHtml(string html, string baseUrl) => throw new NotSupportedException();
    }
}
