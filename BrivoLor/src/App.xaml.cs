/*
 * Application root that sets MainPage as the start page and passes native key codes on to
 * subscribers through the NativeKeyDown event.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrivoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public delegate void OnNativeKeyDown(object sender, int e);
        public event OnNativeKeyDown NativeKeyDown;

        public App()
        {
            InitializeComponent();   
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            // Handle when your app starts

        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps

        }

        protected override void OnResume()
        {
            // Handle when your app resumes

        }

        /// <summary>
        /// Raises NativeKeyDown with the given key code; if nothing is subscribed, the
        /// null-conditional call does nothing.
        /// </summary>
        public void NativeKeydownPressed(int keyCode)
        {
            NativeKeyDown?.Invoke(this, keyCode);
        }
    }
}
