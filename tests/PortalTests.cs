/*
 * Checks the app when the portal cannot be reached: a launch or a retry ends in four failed loads
 * and then the error message with a Riprova button; a retry can come from the remote's OK key, a
 * click or a tap; a success hides the message; and remote keys arrive as browser key codes.
 * PortalLoads counts the renderer's loads, and Navigated fakes the end of a load without any
 * network call.
 */
using System.Collections.Generic;
using Android.Views;
using BrivoLor.Droid;
using Xamarin.Forms;
using Xunit;
using static BrivoLor.Tests.LaunchTests;

namespace BrivoLor.Tests
{
    /// <summary>The portal does not resolve here, so every load the renderer makes fails.</summary>
    public class PortalTests
    {
        /// <summary>
        /// Matched as a substring of Screen's output, so the label must hold these two lines with
        /// exactly this CRLF between them.
        /// </summary>
        const string Message = "Impossibile raggiungere il server.\r\nVerificare la connessione e riprovare.";

        /// <summary>
        /// A remote press reaches the activity as a down event followed by an up event.
        /// </summary>
        static void Press(MainActivity activity, Keycode key)
        {
            activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, key));
            activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, key));
        }

        /// <summary>Raises the page's web view's Navigated as its renderer does at the end of a load.</summary>
        static void Navigated(WebView web, WebNavigationResult result) =>
            ((IWebViewController)web).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, "", result));

        static void AssertMessageShown()
        {
            var screen = Launcher.Program.Screen();
            Assert.Contains(Message, screen);
            Assert.Contains("[Riprova]", screen);
            // Screen skips hidden or fully transparent elements, so a missing web view line means
            // the page has hidden it.
            Assert.DoesNotContain("web view", screen);
        }

        [Fact]
        public void UnreachablePortalIsLoadedFourTimesThenTheMessageShows()
        {
            // Launching alone makes four loads, all failing, before the message shows.
            Assert.Equal(4, PortalLoads(() => Start()));
            AssertMessageShown();
        }

        [Fact]
        public void RetryLoadsThePortalAgainFromOkClickOrTapButOkOnlyWhileTheButtonShows()
        {
            MainActivity activity = null;
            // The launch's own four loads are left out here so that only the retries below are
            // counted.
            PortalLoads(() => activity = Start());
            var button = Application.Current.MainPage.FindByName<Button>("ButtonRetry");

            Assert.Equal(4, PortalLoads(() => Press(activity, Keycode.DpadCenter)));
            AssertMessageShown();
            Assert.Equal(4, PortalLoads(() => button.SendClicked()));
            Assert.Equal(4, PortalLoads(() => ((TapGestureRecognizer)button.GestureRecognizers[0]).SendTapped(button)));

            // The renderer is the decor view's first child because LoadApplication adds only web
            // view renderers, in page order.
            var web = ((Droid.CustomWebView)activity.Window.DecorView.GetChildAt(0)).Element;
            Navigated(web, WebNavigationResult.Success);
            // After a success the Retry button no longer shows, so the OK key makes 0 loads.
            Assert.Equal(0, PortalLoads(() => Press(activity, Keycode.DpadCenter)));
        }

        [Fact]
        public void LoadedPortalShowsTheWebViewHidesTheMessageAndResetsTheFailures()
        {
            MainActivity activity = null;
            PortalLoads(() => activity = Start());
            var web = ((Droid.CustomWebView)activity.Window.DecorView.GetChildAt(0)).Element;
            string loadedScreen = null;
            // The first reload after a failure succeeds; the failures after it start counting anew.
            web.PropertyChanging += (s, e) =>
            {
                // Acts only once, on the first Source change: it reports a success and records the
                // screen before the new source is set.
                if (loadedScreen != null || e.PropertyName != WebView.SourceProperty.PropertyName)
                    return;
                Navigated(web, WebNavigationResult.Success);
                loadedScreen = Launcher.Program.Screen();
            };

            // Every renderer load from here on is counted, including the one that follows the
            // success the handler reports.
            var loads = PortalLoads(() => Navigated(web, WebNavigationResult.Failure));

            Assert.Contains("web view: https://webapp.portal.example/", loadedScreen);
            Assert.DoesNotContain("Riprova", loadedScreen);
            Assert.DoesNotContain(Message, loadedScreen);
            Assert.Equal(4, loads);
            AssertMessageShown();
        }

        [Fact]
        public void RemoteKeyDownsReachTheAppOnceAsBrowserKeyCodes()
        {
            var activity = Start();
            var received = new List<int>();
            ((App)Application.Current).NativeKeyDown += (s, e) => received.Add(e);

            foreach (var key in new[] { Keycode.DpadDown, Keycode.DpadUp, Keycode.DpadLeft, Keycode.DpadRight, Keycode.DpadCenter })
                Press(activity, key);

            // Down, Up, Left, Right and Center give 40, 38, 37, 39 and 13, one code each, though
            // every press sends both a down and an up event.
            Assert.Equal(new[] { 40, 38, 37, 39, 13 }, received);
        }
    }
}
