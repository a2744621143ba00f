using System;
using System.Linq;
using AndroidHost;
using Bongo.Helpers;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

namespace Bongo.Tests
{
	public class ApiFixture : IDisposable
	{
		/// <summary>
		/// Start(0) lets the server take any free loopback port; users registered by one test stay
		/// on it for the class's later tests.
		/// </summary>
		public WebApplication Api { get; } = BongoApi.Server.Start(0);

		public void Dispose()
		{
			Api.StopAsync().Wait();
		}
	}

	public class RegistrationTests : DeviceTest, IClassFixture<ApiFixture>
	{
		public RegistrationTests(ApiFixture fixture)
		{
			// Set again for every test, so a test that points it elsewhere, as the taken-email
			// test does, doesn't affect the next one.
			Environment.SetEnvironmentVariable("BONGO_API", fixture.Api.Urls.First());
		}

		static void Register(string email, string password)
		{
			Phone.Type("Firstname", "Ann");
			Phone.Type("Surname", "Lee");
			Phone.Type("Email address", email);
			Phone.Type("ID Number", "8001015009087");
			Phone.Type("Cellphone Number", "0821234567");
			Phone.Type("Password", password);
			Phone.Type("Confirm Passwd", password);
			Phone.Click("REGISTER MY BONGO ACCOUNT");
		}

		static string RegisterNewUser()
		{
			// A new Guid for each call keeps the email unused on the shared server.
			var email = Guid.NewGuid() + "@example.com";
			Launch("");
			Register(email, "pw");
			Until(() => Phone.Shown is SpringboardPage);
			return email;
		}

		[Fact]
		public void FormStatusFollowsItsRulesAndRegisterWaitsForACompleteForm()
		{
			Launch("");
			var status = Phone.Shown.FindByName<Label>("regStatus");
			var register = Phone.Shown.FindByName<Button>("btnProceed");
			// A password alone gives the mismatch message; once both match but names are empty,
			// the completeness message comes first.
			Phone.Type("Password", "pw");
			Assert.Equal("Your passwords need to match", status.Text);
			Phone.Type("Confirm Passwd", "pw");
			Assert.Equal("Please complete all the fields", status.Text);
			Phone.Type("Firstname", "Ann");
			Phone.Type("Surname", "Lee");
			Phone.Type("Email address", "ann.example.com");
			// Confirm changes first, so the pair mismatches until Password matches again; with an
			// email lacking @ the email message shows and Register stays disabled.
			Phone.Type("Confirm Passwd", "pw1");
			Phone.Type("Password", "pw1");
			Assert.Equal("A valid email address is required", status.Text);
			Assert.False(register.IsEnabled);
			Phone.Click("REGISTER MY BONGO ACCOUNT");
			Phone.Type("Email address", "ann@example.com");
			Phone.Type("ID Number", "8001015009087");
			Phone.Type("Cellphone Number", "0821234567");
			Phone.Type("Password", "pw");
			Assert.Equal("Your passwords need to match", status.Text);
			Phone.Type("Confirm Passwd", "pw");
			Assert.Equal("View Eula and Tap Register to continue", status.Text);
			Assert.True(register.IsEnabled);
			Assert.DoesNotContain("dialog", Screen);
		}

		[Fact]
		public void ReadEulaShowsTheLicenceAndReturningShowsRegister()
		{
			Launch("");
			var register = Phone.Shown.FindByName<Button>("btnProceed");
			// The button starts fully transparent; after returning from the EULA the test waits
			// with Until for its opacity to reach 1.
			Assert.Equal(0.0, register.Opacity);
			Phone.Click("READ EULA");
			var eula = Assert.IsType<ViewEulaPage>(Phone.Shown);
			Assert.StartsWith("BONGO END USER LICENCE AGREEMENT", eula.FindByName<Label>("labelEula").Text);
			Phone.Click("Return to Registration");
			Assert.IsType<RegistrationPage>(Phone.Shown);
			Until(() => register.Opacity == 1.0);
		}

		[Fact]
		public void RegisterSavesTheEmailAndOpensTheSpringboard()
		{
			var email = RegisterNewUser();
			Assert.Contains("dialog (success): You have been registered...", Screen);
			Assert.Equal(email, Settings.Email);
		}

		[Fact]
		public void RegisterFailsForATakenEmailAndWithoutTheServer()
		{
			var email = RegisterNewUser();
			Launch("");
			Register(email, "other");
			Until(() => Screen.Contains("dialog (error): Registration Failed. Please try again."));
			// Launch("") saved an empty email, and the failed registration leaves it empty.
			Assert.Equal("", Settings.Email);
			Assert.IsType<RegistrationPage>(Phone.Shown);

			// Port 1 on loopback has no server, so this registration's request fails.
			Environment.SetEnvironmentVariable("BONGO_API", "http://127.0.0.1:1");
			Launch("");
			Register(Guid.NewGuid() + "@example.com", "pw");
			// Splitting on the marker gives three pieces once a second error dialog has printed,
			// the first being the taken email's.
			Until(() => Screen.Split("dialog (error)").Length == 3);
		}

		[Fact]
		public void LoginLinkOpensLoginAndCompletedMovesTheFocus()
		{
			Launch("");
			Phone.Click("Tap here if already registered");
			var login = Assert.IsType<LoginPage>(Phone.Shown);
			Phone.Complete("Email Address");
			// Completing the email entry moves focus to the password entry, and completing that
			// one moves it to the login button.
			Until(() => login.FindByName<Entry>("ePassword").IsFocused);
			Phone.Complete("Password");
			Until(() => login.FindByName<Button>("btnLogin").IsFocused);
		}

		[Fact]
		public void LoginNeedsTheRegisteredPassword()
		{
			var email = RegisterNewUser();
			Launch("");
			Phone.Click("Tap here if already registered");
			Phone.Type("Email Address", email);
			Phone.Click("LOGIN TO BONGO");
			// No password was typed, so the first login attempt fails.
			Until(() => Screen.Contains("dialog (error): Login Failed. Please try again..."));
			Assert.IsType<LoginPage>(Phone.Shown);
			Phone.Type("Password", "wrong");
			Phone.Click("LOGIN TO BONGO");
			// Three pieces mean a second failure message, this time for the wrong password.
			Until(() => Screen.Split("dialog (error): Login Failed. Please try again...").Length == 3);
			Assert.IsType<LoginPage>(Phone.Shown);
			Phone.Type("Password", "pw");
			Phone.Click("LOGIN TO BONGO");
			Until(() => Phone.Shown is SpringboardPage);
			Assert.Contains("dialog (success): You are logged in...", Screen);
			Assert.Equal(email, Settings.Email);
		}
	}
}
