/*
 * A home screen of tappable tiles. Each tap plays a short press animation on the tile's image,
 * then the tile label's lowercased text picks an action: send a messaging-center message, push an
 * info page, or push a browser page for a fixed address. A repeating one-second timer polls a
 * shared static value and, on a known name, clears it and opens a store link.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Bongo
{
	public partial class SpringboardPage : ContentPage
	{

		public SpringboardPage ()
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar (this, false);
			RegisterTileTaps ();
			ConfigureTimer ();
		}

		void ConfigureTimer()
		{
			// Returning true keeps the timer firing every second. The shared value is cleared
			// before the link opens, so each request opens it once.
			Device.StartTimer(new TimeSpan(0, 0, 0, 1), () => {
				if (StaticData.AppToInstall == "nusch") {
					StaticData.AppToInstall = string.Empty;
					var url = Device.OnPlatform ("https://play.google.com/store/apps/details?id=application.kda.nuschme&hl=en",
										"https://play.google.com/store/apps/details?id=application.kda.nuschme&hl=en", string.Empty);
					Device.OpenUri (new Uri (url));
				} else if (StaticData.AppToInstall == "w3w") {
					StaticData.AppToInstall = string.Empty;
					var url = Device.OnPlatform ("https://play.google.com/store/apps/details?id=application.kda.nuschme&hl=en",
										"https://play.google.com/store/apps/details?id=com.what3words.android&hl=en", string.Empty);
					Device.OpenUri (new Uri (url));
				}
				return true;
			});
		}

		void RegisterTileTaps()
		{
			var tileTapped = new TapGestureRecognizer ();
			// One recognizer is shared by all six tiles, and sender tells which tile was tapped.
			tileTapped.Tapped += (sender, e) =>
			{
				AnimateAndActionSender(sender);
			};

			slSendMoney.GestureRecognizers.Add(tileTapped);
			slDialer.GestureRecognizers.Add(tileTapped);
			slLocate.GestureRecognizers.Add(tileTapped);
			slInfo.GestureRecognizers.Add(tileTapped);
			slShop.GestureRecognizers.Add(tileTapped);
			slDownloads.GestureRecognizers.Add(tileTapped);
		}

		async void AnimateAndActionSender(object sender)
		{
			// Each tile must be a StackLayout whose first child is the Image and whose second is
			// the Label, or these casts throw.
			var sl = (StackLayout)sender;
			var i = (Image)sl.Children [0];

			i.Opacity = 0.9;

			// Shrink to 95% over 20 ms, pause 50 ms, then ease back over 50 ms: about 120 ms
			// before the action runs.
			await i.ScaleTo (0.95, 20);

			await Task.Delay (50);

			await i.ScaleTo (1, 50, Easing.CubicOut);
			i.Opacity = 1;

			Label l = (Label)sl.Children [1];
			// Text that matches no case does nothing.
			ActOn (l.Text.ToLower());
		}

		async void ActOn(string s)
		{
			if (s == "bongo dial") {
				// This tile and the locate tile only broadcast a message, and subscribers
				// elsewhere do the opening.
				MessagingCenter.Send (this, "opendialer");
			}

			if (s == "bongo locate") {

				MessagingCenter.Send (this, "openw3w");
			}

			if (s == "bongo info") {
				await Navigation.PushAsync (new InfoPage ());
			}

			if (s == "bongo send money") {
				AnimateOpenImogo ();
			}

			if (s == "bongo shop") {
				AnimateOpenBongoShop ();
			}

			if (s == "bongo downloads") {
				AnimateOpenBongoDownloads ();
			}
		}

		async void AnimateOpenImogo()
		{
			var browserPage = new BrowserPage ("https://secure.imogo.co.za/mobile/imogo", "Bongo Send Money");
			// The activity indicator is shown first, and the 25 ms delay gives it a moment before
			// the push.
			browserPage.ShowAI ();
			await Task.Delay(25);
			await Navigation.PushAsync (browserPage);
		}
		async void AnimateOpenBongoShop()
		{
			var browserPage = new BrowserPage ("http://www.partnershop.example", "Bongo Shop");
			browserPage.ShowAI ();
			await Task.Delay(25);
			await Navigation.PushAsync (browserPage);
		}
		async void AnimateOpenBongoDownloads()
		{
			var browserPage = new BrowserPage ("http://downloads.example", "Bongo Downloads");
			browserPage.ShowAI ();
			await Task.Delay(25);
			await Navigation.PushAsync (browserPage);
		}

	}
}
