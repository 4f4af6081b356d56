// Stand-in for Mono.Android's Android.Views: views, the window and its decor view, key events.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Views
{
    public class View
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// A plain property here: setting it only stores the flags, where Android also applies them
        /// to the system bars.
        /// </summary>
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }

        public virtual void DispatchWindowFocusChanged(bool hasFocus) => OnWindowFocusChanged(hasFocus);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public View GetChildAt(int index) => children[index];

        public void AddView(View child) => children.Add(child);

        public override void DispatchWindowFocusChanged(bool hasFocus)
        {
            base.DispatchWindowFocusChanged(hasFocus);
            foreach (var child in children)
                child.DispatchWindowFocusChanged(hasFocus);
        }
    }

    public class Window
    {
        public Window(Activity activity) { DecorView = new DecorViewGroup(activity); }

        public ViewGroup DecorView { get; }

        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();

        /// <summary>
        /// Only ORs the flags into Attributes; Android also applies them to the window on screen.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        /// <summary>Tells the activity, as the window's callback, before the views.</summary>
        class DecorViewGroup : ViewGroup
        {
            readonly Activity activity;

            public DecorViewGroup(Activity activity) : base(activity) { this.activity = activity; }

            public override void OnWindowFocusChanged(bool hasWindowFocus) => activity.OnWindowFocusChanged(hasWindowFocus);
        }
    }

    public class WindowManagerLayoutParams
    {
        public WindowManagerFlags Flags { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }

    [Flags]
    public enum StatusBarVisibility { }

    [Flags]
    public enum SystemUiFlags { LowProfile = 0x1, LayoutStable = 0x100, LayoutFullscreen = 0x400 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum Keycode { Back = 4, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23 }

    public class KeyEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
