/*
 * Shows a fixed list of three messages in a list view and opens a detail page for the message the
 * user taps. The constructor builds the controls, fills the observable collection, then makes it
 * the list's source, so the list shows whatever the collection holds. A tap reads the list's
 * selected item, pushes an InfoOpenedPage for it, then clears the selection.
 */
using System.Linq;
using Flurl.Http;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Acr.UserDialogs;

namespace Bongo
{
	public partial class InfoPage : ContentPage
	{
        // observable
		ObservableCollection<Message> ocMessages = new ObservableCollection<Message>();

		public InfoPage ()
		{
			// This must run first because lvMessages is created here, and the binding at the end
			// of the constructor needs it.
			InitializeComponent ();
			InitMessages ();
            lvMessages.ItemsSource = ocMessages;
        }

        void InitMessages()
        {
            Message m1 = new Message();
            m1.DT = "14 June 2016";
            m1.Title = "NEW! Wilefox Storm";
            m1.Body = "Created for those whose lives are driven by technology, who appreciate beautifully designed products with the best features and hardware.\n\n" +
            "Wileyfox sources components for its handsets from the best producers out there. Cameras from Sony, screen technology from LG and display protection from Corning®." +
            " Powered by a Qualcom® Snapdragon™ 615 and 3GB RAM with Dual SIM technology, the Wileyfox Storm will easily handle your technology driven life.\n\n" +
            "As we say, Beauty and the Best.";
            m1.Author = "Northwind Mobile";
            m1.Image = "fox.jpg";
            m1.Glyph = "notices.png";

            Message m2 = new Message();
			m2.DT = "12 June 2016";
			m2.Title = "Northwind Mastercard";
            m2.Body = "The easy way to pay by swiping, and its FREE!\n\n - Control your money!\n\n - Instant Access to Cash\n\n - Free swipes";
			m2.Author = "Northwind Mobile";
            m2.Glyph = "notices.png";
            m2.Image = "mastercard.jpg";

            Message m3 = new Message();
            m3.DT = "11 June 2016";
            m3.Title = "Medical Insurance";
            m3.Body = "Don't wait in the queue, get the care you deserve.";
            m3.Author = "Carewell Health";
            m3.Image = "medical.jpg";
            m3.Glyph = "notices.png";

            // The order of these adds is the order shown in the list, newest date first.
            ocMessages.Add(m1);
            ocMessages.Add(m2);
            ocMessages.Add(m3);

        }
		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
		}
		void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			//Handle the item tapped
			Message mSel = (Message)lvMessages.SelectedItem;
			// The tapped message is handed to the detail page, which then goes on top of the
			// navigation stack.
			var infoOpenedPage = new InfoOpenedPage(mSel);
			Navigation.PushAsync(infoOpenedPage);
			// Clearing the selection means the row is no longer shown as selected when the user
			// returns.
			lvMessages.SelectedItem = null;
		}
	}
}
