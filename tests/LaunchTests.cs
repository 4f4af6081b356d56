/*
 * Launches MainActivity through Instrumentation as the launcher does and checks what the launch
 * leaves behind: the App with its MainPage as current, the keep-screen-on flag, a full wake lock
 * held, and a full-screen mode that depends on the API level. The other test classes import Start
 * and PortalLoads from here.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using BrivoLor;
using BrivoLor.Droid;
using Xamarin.Forms;
using Xunit;

// Forms keeps Application.Current, the registrar and the dependency service in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrivoLor.Tests
{
    public class LaunchTests
    {
        /// <summary>Creates MainActivity as the launcher does, before the window gets focus.</summary>
        internal static MainActivity Start()
        {
            var activity = new MainActivity();
            new Instrumentation().CallActivityOnCreate(activity, null);
            return activity;
        }

        /// <summary>How many portal loads the renderer made during <paramref name="action"/>.</summary>
        internal static int PortalLoads(Action action)
        {
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            // Console.Out is restored even when the action throws, so later output still reaches
            // the real console.
            try { action(); }
            finally { Console.SetOut(console); }
            // Counts the renderer's "load <url>: <result>" lines for the portal, so failed and
            // successful loads count alike.
            return Regex.Matches(log.ToString(), "load https://webapp.portal.example/").Count;
        }

        [Theory]
        [InlineData(BuildVersionCodes.NMr1)]
        [InlineData(BuildVersionCodes.R)]
        public void LaunchShowsMainPageFullScreenWithTheScreenKeptOn(BuildVersionCodes level)
        {
            // SdkInt is static and shared by all tests, which is why the finally below puts it
            // back to NMr1.
            Build.VERSION.SdkInt = level;
            try
            {
                var activity = Start();

                Assert.IsType<MainPage>(Assert.IsType<App>(Application.Current).MainPage);
                var flags = activity.Window.Attributes.Flags;
                Assert.True(flags.HasFlag(WindowManagerFlags.KeepScreenOn));
                Assert.Equal(WakeLockFlags.Full, ((PowerManager)activity.GetSystemService(Context.PowerService)).HeldLock);
                var systemUi = SystemUiFlags.LayoutStable | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LowProfile;
                // At R (30) or above only the window's Fullscreen flag is set and the decor view's
                // visibility stays 0; at NMr1 (25) the flag is absent and the visibility is
                // LayoutStable, LayoutFullscreen and LowProfile, 0x100 | 0x400 | 0x1 = 0x501.
                Assert.Equal(level >= BuildVersionCodes.R, flags.HasFlag(WindowManagerFlags.Fullscreen));
                Assert.Equal(level >= BuildVersionCodes.R ? 0 : (int)systemUi, (int)activity.Window.DecorView.SystemUiVisibility);
            }
            finally
            {
                Build.VERSION.SdkInt = BuildVersionCodes.NMr1;
            }
        }
    }
}
