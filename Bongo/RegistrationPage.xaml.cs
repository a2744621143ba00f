/*
 * Registration screen that checks the entry fields as text changes and posts a new user record as
 * JSON to a remote endpoint. pw1TextChanged sets the proceed button's enabled state and a status
 * message. The EULA button opens a modal page and then reveals the proceed button. On a successful
 * response, the email is stored in settings and "GotoSpringboard" is sent through MessagingCenter.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Acr.UserDialogs;

using Bongo.Helpers;

using Flurl.Http;

using Syterio.DAL.Bongo;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bongo
{
	public partial class RegistrationPage : ContentPage
	{
		private static string registrationResult = string.Empty;

		public RegistrationPage()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			// The button starts invisible; only the form-valid branch of pw1TextChanged and the
			// EULA path set it back to full opacity.
			btnProceed.Opacity = 0.0;
		}

		private void pw1TextChanged(object sender, TextChangedEventArgs e)
		{
			// Branches are tried in order. For example, with matching passwords, both names filled
			// and an email lacking "@", the first two branches fail and the email message is
			// shown.
			if (!string.IsNullOrEmpty(idnumber.Text) && !string.IsNullOrEmpty(cellnumber.Text) && email.Text != null && email.Text.Contains("@") 
				&& pw1.Text == pw2.Text && !string.IsNullOrEmpty(pw1.Text) && !string.IsNullOrEmpty(surname.Text) && !string.IsNullOrEmpty(firstname.Text))
			{
				btnProceed.IsEnabled = true;
				btnProceed.Opacity = 1.0;

				regStatus.Text = "View Eula and Tap Register to continue";
			}
			else if (pw1.Text != pw2.Text && !string.IsNullOrEmpty(pw1.Text))
			{
				// Only IsEnabled is cleared, so a button already made visible stays visible while
				// disabled.
				btnProceed.IsEnabled = false;

				regStatus.Text = "Your passwords need to match";
			}
			else if ((email.Text == null || !email.Text.Contains("@")) && !string.IsNullOrEmpty(surname.Text) && !string.IsNullOrEmpty(firstname.Text))
			{
				btnProceed.IsEnabled = false;

				regStatus.Text = "A valid email address is required";
			}
			else
			{
				btnProceed.IsEnabled = false;

				regStatus.Text = "Please complete all the fields";
			}
		}

		void onRegisterClicked(object sender, EventArgs e)
		{
			CompleteRegistration();
		}

		void onEulaClicked(object sender, EventArgs e)
		{
			Navigation.PushModalAsync(new ViewEulaPage());

			ShowRegistrationButtonAsync();
		}

		private async void ShowRegistrationButtonAsync()
		{
			await Task.Delay(250);

			btnProceed.Opacity = 1.0;
		}

		private async void CompleteRegistration()
		{
			UserDialogs.Instance.ShowLoading("Registering your Bongo account", MaskType.Black);

			var bu = new BongoUser();
			bu.Firstname = firstname.Text;
			bu.Surname = surname.Text;
			bu.Email = email.Text;
			bu.IDNumber = idnumber.Text;
			bu.CellNumber = cellnumber.Text;
			bu.PasswordHash = Hash.CalculateHash(pw1.Text).ToString();

			var result = string.Empty;
			var url = "https://api.registration.example/api/bongo";

			try
			{
				// Any exception leaves result empty, so the failure branch below runs.
				result = await url.PostJsonAsync(bu).ReceiveString();
			}
			catch (Exception)
			{
			}

			// This is a substring match on the raw response body.
			if (result.Contains("true"))
			{
				Helpers.Settings.Email = bu.Email;
				UserDialogs.Instance.ShowSuccess("You have been registered...", 1500);
				MessagingCenter.Send(this, "GotoSpringboard");
			}
			else
			{
				UserDialogs.Instance.ShowError("Registration Failed. Please try again.", 1500);
				// A failed attempt clears any email stored by an earlier success.
				Helpers.Settings.Email = string.Empty;
			}
		}

		void Login_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new LoginPage());
		}
	}
}
