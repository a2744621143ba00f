/*
 * Picks the first page at start: registration while Settings.Email is null or empty, otherwise the
 * springboard, which registration and login also switch to by message.
 */
using Bongo.Helpers;
using Xamarin.Forms;

namespace Bongo
{
	public class App : Application
	{
		public App()
		{
			MessagingCenter.Subscribe<RegistrationPage>(this, "GotoSpringboard", (sender) => ShowSpringboard());
			MessagingCenter.Subscribe<LoginPage>(this, "GotoSpringboard", (sender) => ShowSpringboard());

			if (string.IsNullOrEmpty(Settings.Email))
				MainPage = new NavigationPage(new RegistrationPage());
			else
				ShowSpringboard();
		}

		void ShowSpringboard()
		{
			MainPage = new NavigationPage(new SpringboardPage());
		}
	}
}
