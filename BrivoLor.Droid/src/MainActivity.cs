/*
 * Launcher activity for a landscape TV build that starts the shared Xamarin.Forms App full screen
 * and keeps the device awake. OnCreate initialises Essentials and Forms before LoadApplication
 * receives the App instance. DispatchKeyEvent later forwards D-pad presses to that same instance.
 * Pausing the activity or pressing Back ends the whole process, so the activity is never left
 * paused in the background.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Content;
using Android.Runtime;
using Android.Content.PM;
using Android.Views;
using BrivoLor;


namespace BrivoLor.Droid
{
    /// <summary>
    /// MAIN with LEANBACK_LAUNCHER lists the activity in TV launchers as well as standard ones.
    /// ScreenSize in ConfigurationChanges stops the activity being recreated when the screen size
    /// changes.
    /// </summary>
    [Activity(Label = "BrivoLor TV", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize, Exported = true)]
    [IntentFilter(new[] { "android.intent.action.MAIN" }, Categories = new[] { "android.intent.category.LAUNCHER", "android.intent.category.LEANBACK_LAUNCHER" })]
    public class MainActivity : FormsAppCompatActivity
    {
        // Holds the App passed to LoadApplication; DispatchKeyEvent sends key codes to this same
        // instance.
        App CurrentInstance;

        // Power service handle from which OnCreate takes the full wake lock.
        Android.OS.PowerManager pm;
        Toast CloseToast;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            using var assetStream = this.Assets.Open("index.html");
            // Layout resources are set before base.OnCreate, which uses them when building the
            // Forms activity.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            // On API 30 (R) and later the Fullscreen window flag is used. Older versions set
            // system UI flags that lay content out behind the bars and dim them.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.R)
            {
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }
            else
            {
                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LowProfile);

            }
            // Essentials and Forms must both be initialised before LoadApplication runs.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);


            // The null check keeps a single App per activity instance.
            if (CurrentInstance == null)
            {
                CurrentInstance = new App();
            }
            pm = (Android.OS.PowerManager)this.GetSystemService(Context.PowerService);
            // A Full wake lock keeps the screen and CPU on. It is acquired after LoadApplication,
            // and KeepScreenOn adds the window-level equivalent.
            var pmLock = pm.NewWakeLock(WakeLockFlags.Full, "BrivoLor");
            LoadApplication(CurrentInstance);

            pmLock.Acquire();
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        public async override void OnBackPressed()
        {
            System.Environment.Exit(0);
            base.OnBackPressed();

        }

        // Forwards permission results to Essentials so its pending permission requests can
        // complete.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
        }
        protected override void OnPause()
        {
            System.Environment.Exit(0);
            base.OnPause();
        }
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // Stays 0 for any key other than the five D-pad keys, and those other keys are not
            // forwarded.
            int keyCode = 0;
            // Only key-down is handled, so each press reaches the App once rather than again on
            // release.
            if (e.Action == KeyEventActions.Down)
            {
                switch (e.KeyCode)
                {
                    // Each D-pad key maps to a fixed integer: down 40, up 38, left 37, right 39,
                    // center 13.
                    case Keycode.DpadDown:
                        keyCode = 40;
                        CurrentInstance.NativeKeydownPressed(keyCode);
                        break;
                    case Keycode.DpadUp:
                        keyCode = 38;
                        CurrentInstance.NativeKeydownPressed(keyCode);
                        break;
                    case Keycode.DpadLeft:
                        keyCode = 37;
                        CurrentInstance.NativeKeydownPressed(keyCode);
                        break;
                    case Keycode.DpadRight:
                        keyCode = 39;
                        CurrentInstance.NativeKeydownPressed(keyCode);
                        break;
                    case Keycode.DpadCenter:
                        keyCode = 13;
                        CurrentInstance.NativeKeydownPressed(keyCode);
                        break;
                    default:
                        break;
                }
            }

            // The event still goes to the base dispatcher, so Android and Forms handle it as well
            // as the App.
            return base.DispatchKeyEvent(e);
        }
    }

}
