// Stand-in for Android's launcher: starts MainActivity as the host does, gives its window focus and
// sends it the remote's keys read from standard input, one Keycode name a line.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using BrivoLor.Droid;
using Xamarin.Forms;

namespace Launcher
{
    public static class Program
    {
        public static void Main()
        {
            var activity = new MainActivity();
            var host = new Instrumentation();
            host.CallActivityOnCreate(activity, null);
            activity.Window.DecorView.DispatchWindowFocusChanged(true);
            Console.WriteLine(Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Enum.IsDefined(typeof(Keycode), line))
                {
                    Console.WriteLine($"unknown key: {line}");
                    continue;
                }
                var key = Enum.Parse<Keycode>(line);
                activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, key));
                activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, key));
                Console.WriteLine(Screen());
            }
            host.CallActivityOnPause(activity);
        }

        /// <summary>The current page's visible elements: each label's and button's text, a web view's address.</summary>
        public static string Screen()
        {
            var lines = new List<string> { "--- screen" };
            Visit(Application.Current.MainPage, lines);
            return string.Join(Environment.NewLine, lines);
        }

        static void Visit(Element element, List<string> lines)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
                return;
            if (element is Label label)
                lines.Add(label.Text);
            else if (element is Button button)
                lines.Add($"[{button.Text}]");
            else if (element is WebView web)
                lines.Add($"web view: {(web.Source as UrlWebViewSource)?.Url}");
            foreach (var child in ((IElementController)element).LogicalChildren)
                Visit(child, lines);
        }
    }
}
