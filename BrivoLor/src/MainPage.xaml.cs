/*
 * Loads a fixed web address into a web view and keeps it invisible until a navigation succeeds. A
 * failed navigation starts another load, and after several failures in a row a warning frame and
 * retry button appear instead. The retry button, or key code 13 passed through App while the
 * button is visible, starts loading again. Each load path detaches and then reattaches the
 * Navigated handler, so the handler stays attached once.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace BrivoLor
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        private const string URL = "https://webapp.portal.example/";

        /// <summary>
        /// The unchecked cast requires Application.Current to be an App, or the constructor throws.
        /// </summary>
        private App CurrentInstance;
        /// <summary>
        /// Counts failed navigations in a row and is reset to 0 on success and when the warning is
        /// shown.
        /// </summary>
        int tryload = 0;

        public MainPage()
        {
            CurrentInstance = (App)Application.Current;

            InitializeComponent();

            // Stays hidden until a successful Navigated event sets the opacity to 1.
            WebViewBrivoLor.Opacity = 0;

            CurrentInstance.NativeKeyDown += (object s, int e) => {

                // This acts only while the retry button is shown, so the key does not start
                // reloads while the page is displayed normally.
                if (e == 13 && ButtonRetry.IsVisible)
                    ButtonRetry_Clicked(ButtonRetry, new EventArgs());
            };
        }

        protected override void OnAppearing()
        {
            WebViewBrivoLor.Focus();
            WebViewBrivoLor.Navigated -= WebViewBrivoLor_Navigated;
            WebViewBrivoLor.Navigated += WebViewBrivoLor_Navigated;
            WebViewBrivoLor.Source = URL;
            WebViewBrivoLor.Eval("document.body.innerHTML");

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        void WebViewBrivoLor_Navigating(object sender, WebNavigatingEventArgs e)
        {
        }

        void WebViewBrivoLor_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (e.Result == WebNavigationResult.Success)
            {
                WebViewBrivoLor.Opacity = 1;
                LabelWarning.Opacity = 0;
                LabelWarning.IsVisible = false;
                ButtonRetry.IsVisible = false;
                MessageFrame.Opacity = 0;
                MessageFrame.IsVisible = false;

                this.Focus();
                WebViewBrivoLor.Focus();

                tryload = 0;
            }
            else
            {
                // If the first load fails the count goes 0→1, and two failed retries raise it to
                // 3; the third retry's failure sees 3 > 2, so the warning follows four failures in
                // a row.
                if (tryload > 2)
                {
                    LabelWarning.Text = "Impossibile raggiungere il server.\r\nVerificare la connessione e riprovare.";

                    LabelWarning.Opacity = 1;
                    WebViewBrivoLor.Opacity = 0;
                    LabelWarning.IsVisible = true;
                    ButtonRetry.IsVisible = true;
                    MessageFrame.Opacity = 1;
                    MessageFrame.IsVisible = true;
                    ButtonRetry.Focus();

                    tryload = 0;
                }
                else
                {
                    tryload++;

                    WebViewBrivoLor.Navigated -= WebViewBrivoLor_Navigated;
                    WebViewBrivoLor.Navigated += WebViewBrivoLor_Navigated;
                    WebViewBrivoLor.Source = URL;
                    WebViewBrivoLor.Eval("document.body.innerHTML");
                }
            }
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the default back navigation does not
        /// run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            WebViewBrivoLor.Source = "";
            return true;
        }

        /// <summary>
        /// Unlike the automatic retries, this leaves tryload unchanged; it is already 0 once the
        /// warning has appeared.
        /// </summary>
        private void ButtonRetry_Clicked(object sender, EventArgs e)
        {
            WebViewBrivoLor.Navigated -= WebViewBrivoLor_Navigated;
            WebViewBrivoLor.Navigated += WebViewBrivoLor_Navigated;
            WebViewBrivoLor.Source = URL;
            WebViewBrivoLor.Eval("document.body.innerHTML");
        }
    }
}
