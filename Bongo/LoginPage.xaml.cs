/*
 * Runs the login screen, which chains focus from the email entry to the password entry and then to
 * the login button. On login it posts the email and a password hash as JSON and saves the reply as
 * the user's email when the reply contains "@". It then uses MessagingCenter messages to ask for
 * navigation.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syterio.DAL.Bongo;
using Xamarin.Forms;
using Flurl;
using Flurl.Http;

namespace Bongo
{
	public partial class LoginPage : ContentPage
	{
		public LoginPage()
		{
			InitializeComponent ();
			labelError.IsVisible = false;
			ai.IsVisible = false;
		}

		void CheckValidation(object sender, TextChangedEventArgs e)
		{
			if (eEmail.Text != string.Empty && eEmail.Text.Contains(".") && eEmail.Text.Contains("@") && ePassword.Text != string.Empty) 
			{
			}
		}

		void BtnLoginClicked (object sender, EventArgs e)
		{
			AttemptLogin();
		}

		async void AttemptLogin()
		{
			UserDialogs.Instance.ShowLoading("Attempting Login", MaskType.Black);
			BongoLogin login = new BongoLogin();
			login.Email = eEmail.Text;
			login.PasswordHash = Hash.CalculateHash(ePassword.Text).ToString();
			string url = "https://api.loginservice.example/api/bongologin";
			// The empty default matters: if the request throws, json stays empty, has no "@", and
			// the error branch runs.
			string json = string.Empty;

			try
			{
				json = await url.PostJsonAsync(login).ReceiveString();
			}
			catch (Exception)
			{
			}

			// Success is judged only by "@" in the reply, and the whole reply body is then stored
			// as the email.
			if (json.Contains("@"))
			{
				Bongo.Helpers.Settings.Email = json;

				UserDialogs.Instance.ShowSuccess("You are logged in...", 1500);
				MessagingCenter.Send<LoginPage>(this, "GotoSpringboard");
			}
			else
			{
				UserDialogs.Instance.ShowError("Login Failed. Please try again...", 3000);
			}
		}
		void BtnLostPasswordClicked (object sender, EventArgs e)
		{
			MessagingCenter.Send<LoginPage>(this, "GotoRecoverPassword");
		}

		void eEmail_Completed (object sender, EventArgs e)
		{
			ShowPassword();
		}

		async void ShowPassword()
		{
			// Task.Run unwraps the inner Delay task, so this waits about 100 ms before returning
			// focus.
			await Task.Run(() => Task.Delay(100));     // for short pause
			ePassword.Focus();
		}

		void ePassword_Completed (object sender, EventArgs e)
		{
			ShowLoginBtn();
		}

		async void ShowLoginBtn()
		{
			await Task.Run(() => Task.Delay(100));     // for short pause
			btnLogin.Focus();
		}
	}
}
