// Stand-in for Mono.Android's Android.App: the activity lifecycle as the host drives it.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public Activity() { Window = new Window(this); }

        public Window Window { get; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        protected internal virtual void OnPause() { }

        public virtual void OnBackPressed() { }

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>
        /// Only a Back key up reaches anything, the empty OnBackPressed; Android also hands keys to
        /// the window's views and key callbacks, and its OnBackPressed finishes the activity.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
                OnBackPressed();
            return true;
        }
    }

    /// <summary>The host's way into an activity's protected lifecycle methods.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);

        public void CallActivityOnPause(Activity activity) => activity.OnPause();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
        public string[] Categories { get; set; }
    }
}
