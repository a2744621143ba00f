/*
 * Gives each test a fresh buffer for standard output, read through Screen, plus helpers to launch
 * the app and to wait. Launch goes through Phone, which also clears message subscriptions and
 * installed packages, so each launch replaces the app before it. Until polls its condition every
 * 20 ms and fails the test after about five seconds. Parallel runs are turned off for the assembly
 * because Console output, saved settings and Application.Current are shared by all tests.
 */
using System;
using System.IO;
using System.Threading;
using AndroidHost;
using Bongo.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bongo.Tests
{
	// Starts the app as the phone does, with the given email saved, and reads what the phone printed.
	public abstract class DeviceTest
	{
		readonly StringWriter screen = new StringWriter();

		protected DeviceTest()
		{
			// Synchronized because timer callbacks and HTTP continuations can print from other
			// threads while the test thread reads Screen.
			Console.SetOut(TextWriter.Synchronized(screen));
		}

		protected string Screen => screen.ToString();

		protected static void Launch(string savedEmail, params string[] installedPackages)
		{
			// The email is saved before launching because App reads it while choosing its first
			// page.
			Settings.Email = savedEmail;
			Phone.Launch(installedPackages);
		}

		protected static void Until(Func<bool> condition)
		{
			var end = DateTime.Now.AddSeconds(5);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(20);
			}
		}
	}

	public class StartTests : DeviceTest
	{
		[Fact]
		public void StartShowsRegistrationUntilAnEmailIsSaved()
		{
			// An empty email counts as none, so registration shows; the second launch replaces the
			// app, and Screen still holds what both launches printed.
			Launch("");
			Assert.IsType<RegistrationPage>(Phone.Shown);
			Launch("ann@x.example");
			Assert.IsType<SpringboardPage>(Phone.Shown);
			Assert.Contains("page shown: RegistrationPage", Screen);
			Assert.Contains("page shown: SpringboardPage", Screen);
		}
	}
}
