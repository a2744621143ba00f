/*
 * Drives the springboard tiles with an email already saved, so each launch opens on the
 * springboard. Browser tiles open a BrowserPage titled after the tile, with its web view on the
 * tile's address and a busy overlay that hides by itself. The info tile lists three messages, and
 * a tapped row opens that message. Dial and Locate launch their app when its package is installed
 * and otherwise open its store address once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace Bongo.Tests
{
	public class SpringboardTests : DeviceTest
	{
		[Fact]
		public void BrowserTilesOpenTheirAddressAndHideTheBusyOverlay()
		{
			var tiles = new[]
			{
				("Bongo Send Money", "https://secure.imogo.co.za/mobile/imogo"),
				("Bongo Shop", "http://www.partnershop.example"),
				("Bongo Downloads", "http://downloads.example")
			};
			foreach (var (tile, address) in tiles)
			{
				// Each tile gets a fresh launch so it is tapped from the springboard.
				Launch("ann@example.com");
				Phone.Tap(tile);
				Until(() => Phone.Shown is BrowserPage);
				var browser = Phone.Shown;
				var overlay = browser.FindByName<Grid>("aiGrid");
				Assert.Equal(tile, browser.Title);
				Assert.Equal(address, browser.FindByName<WebView>("webView").Source.Url);
				Assert.True(overlay.IsVisible);
				Until(() => !overlay.IsVisible);
			}
		}

		[Fact]
		public void InfoListsTheMessagesAndATappedRowOpensThatMessage()
		{
			Launch("ann@example.com");
			Phone.Tap("Bongo Info");
			Until(() => Phone.Shown is InfoPage);
			var list = Phone.Shown.FindByName<ListView>("lvMessages");
			Assert.Equal(new[] { "NEW! Wilefox Storm", "Northwind Mastercard", "Medical Insurance" }, list.ItemsSource.Cast<Message>().Select(m => m.Title));
			Phone.TapRow(1);
			var opened = Assert.IsType<InfoOpenedPage>(Phone.Shown);
			Assert.Equal("Northwind Mastercard", opened.FindByName<Label>("labelName").Text);
			// A null selection shows the tapped row's selection was cleared after its message
			// opened.
			Assert.Null(list.SelectedItem);
		}

		[Theory]
		[InlineData("Bongo Dial", "application.kda.nuschme", "https://play.google.com/store/apps/details?id=application.kda.nuschme&hl=en")]
		[InlineData("Bongo Locate", "com.what3words.android", "https://play.google.com/store/apps/details?id=com.what3words.android&hl=en")]
		public void DialAndLocateLaunchTheAppOrOpenItsStoreAddressOnce(string tile, string package, string store)
		{
			Launch("ann@example.com", package);
			Phone.Tap(tile);
			Until(() => Screen.Contains("app launched: " + package));
			// Launching again with no packages installed makes the launch intent null, so the tile
			// falls back to its store address.
			Launch("ann@example.com");
			Phone.Tap(tile);
			Until(() => Screen.Contains("address opened: " + store));
			// The pause gives a second open time to print if one were coming; exactly one match is
			// required.
			Thread.Sleep(1500);
			Assert.Single(Regex.Matches(Screen, "address opened"));
		}
	}
}
