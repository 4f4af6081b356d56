/*
 * Checks the web view renderer's settings, applied when it is attached and again on each window
 * focus change, which also raises LinkClicked once. It also checks Back: in a separate launcher
 * process it ends the app before the next key is read, while the page's own back handling still
 * reports it handled.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xunit;
using static BrivoLor.Tests.LaunchTests;

namespace BrivoLor.Tests
{
    public class SettingsAndBackTests
    {
        [Fact]
        public void RendererAppliesTheSettingsWhenAttachedAndAgainOnEachFocusChange()
        {
            var activity = Start();
            var renderer = (Droid.CustomWebView)activity.Window.DecorView.GetChildAt(0);
            var settings = renderer.Control.Settings;

            Assert.EndsWith("; 22HBG; Sample Vendor", settings.UserAgentString);
            Assert.True(settings.JavaScriptEnabled);
            Assert.True(settings.DomStorageEnabled);
            Assert.Equal(Android.Webkit.CacheModes.NoCache, settings.CacheMode);
            Assert.Equal(Android.Webkit.MixedContentHandling.NeverAllow, settings.MixedContentMode);

            var linkClicked = 0;
            renderer.LinkClicked += (s, e) => linkClicked++;
            // Changing a setting first shows that the focus change puts it back to NeverAllow
            // instead of keeping the new value.
            settings.MixedContentMode = Android.Webkit.MixedContentHandling.AlwaysAllow;
            activity.Window.DecorView.DispatchWindowFocusChanged(true);

            Assert.EndsWith("Mobile Safari/537.36;", settings.UserAgentString);
            Assert.Equal(Android.Webkit.MixedContentHandling.NeverAllow, settings.MixedContentMode);
            Assert.Equal(1, linkClicked);
        }

        [Fact]
        public void BackEndsTheAppBeforeTheNextKeyButThePageKeepsItsOwnBack()
        {
            // The launcher runs as its own process and reads the keys Back and DpadCenter from its
            // redirected input.
            var start = new ProcessStartInfo("dotnet", typeof(Launcher.Program).Assembly.Location)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using var launcher = Process.Start(start);
            launcher.StandardInput.Write("Back\nDpadCenter\n");
            launcher.StandardInput.Close();
            var output = launcher.StandardOutput.ReadToEnd();
            launcher.WaitForExit();

            Assert.Equal(0, launcher.ExitCode);
            // A single screen dump means only the launch printed one; the DpadCenter after Back
            // printed nothing, and the 4 loads are the launch's alone.
            Assert.Single(Regex.Matches(output, "--- screen"));
            Assert.Equal(4, Regex.Matches(output, "load ").Count);

            Start();
            // SendBackButtonPressed returns true when the page handles Back itself.
            Assert.True(Application.Current.MainPage.SendBackButtonPressed());
        }
    }
}
