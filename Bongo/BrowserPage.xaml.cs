/*
 * Shows a given address in a web view under a given title, with a loading overlay (aiGrid and its
 * indicator ai) on top. OnAppearing hides the overlay after a delay, ShowAI brings it back, and
 * SetURL loads another address into the same view.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Bongo
{
    public partial class BrowserPage : ContentPage
    {
        string _URL = String.Empty;

        public BrowserPage(string _url, string _title)
        {


            InitializeComponent();
            IsBusy = true;
            Title = _title;
            _URL = _url;
            TapGestureRecognizer backTapped = new TapGestureRecognizer();
            backTapped.Tapped += (sender, e) =>
            {
                Navigation.PopModalAsync();
            };

            webView.Source = _URL;

            webView.Navigated += WebView_Navigated;
        }
        public void SetURL(string url)
        {
            webView.Source = url;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            HideAI();
        }

        /// <summary>
        /// Waits two seconds, then starts shrinking the overlay over 800 ms without awaiting the
        /// animation, so the overlay is hidden as soon as it starts.
        /// </summary>
        async void HideAI()

        {

            await Task.Delay(2000);
            aiGrid.ScaleTo(0, 800, Easing.CubicIn);
            ai.IsRunning = false;
            ai.IsEnabled = false;
            aiGrid.IsVisible = false;
        }

        public void ShowAI()
        {
            // Scale is reset because HideAI leaves the overlay scaled toward 0.
            aiGrid.Scale = 1;
            aiGrid.IsVisible = true;
            ai.IsEnabled = true;
            ai.IsRunning = true;
        }



        /// <summary>
        /// IsBusy is cleared after each finished navigation.
        /// </summary>
        void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            try
            {
                IsBusy = false;
            }
            catch (Exception ex)
            {

            }

        }

    }
}
