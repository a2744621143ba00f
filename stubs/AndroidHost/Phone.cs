// Stand-in for the phone: launches the activity marked MainLauncher = true, as Android does, and delivers a
// person's input to the page shown, one command a line. Requests for the two Bongo API hosts go to the address
// in BONGO_API when it is set, which stands in for the phone's network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Flurl.Http;
using Xamarin.Forms;

namespace AndroidHost
{
	public static class Phone
	{
		static readonly string[] apiHosts = { "api.registration.example", "api.loginservice.example" };

		public static Activity Launch(params string[] installedPackages)
		{
			MessagingCenter.ClearSubscribers();
			PackageManager.InstalledPackages.Clear();
			PackageManager.InstalledPackages.UnionWith(installedPackages);
			var api = Environment.GetEnvironmentVariable("BONGO_API");
			FlurlHttp.GlobalSettings.BeforeCall = call =>
			{
				var uri = call.Request.Url.ToUri();
				if (!string.IsNullOrEmpty(api) && apiHosts.Contains(uri.Host))
					call.Request.Url = new Uri(new Uri(api), uri.PathAndQuery).ToString();
			};
			var type = Assembly.Load("Bongo.Droid").GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			var activity = (Activity)Activator.CreateInstance(type);
			type.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { null });
			return activity;
		}

		public static Page Shown => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() ?? ((NavigationPage)Application.Current.MainPage).CurrentPage;

		static IEnumerable<View> Views(View view)
		{
			return new[] { view }.Concat((view as Layout)?.Children.SelectMany(Views) ?? Enumerable.Empty<View>());
		}

		static IEnumerable<T> Shows<T>()
		{
			return Views(((ContentPage)Shown).Content).OfType<T>();
		}

		public static void Click(string text)
		{
			Shows<Button>().Single(b => b.Text.Trim() == text).SendClicked();
		}

		public static void Type(string placeholder, string text)
		{
			Shows<Entry>().Single(e => e.Placeholder == placeholder).Text = text;
		}

		public static void Complete(string placeholder)
		{
			Shows<Entry>().Single(e => e.Placeholder == placeholder).SendCompleted();
		}

		public static void Tap(string label)
		{
			var tile = Shows<Layout>().Single(l => l.GestureRecognizers.Any() && l.Children.OfType<Label>().Any(t => t.Text == label));
			foreach (var recognizer in tile.GestureRecognizers)
				recognizer.SendTapped(tile);
		}

		public static void TapRow(int index)
		{
			Shows<ListView>().Single().NotifyRowTapped(index);
		}

		static void Main(string[] installedPackages)
		{
			Launch(installedPackages);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Trim().Split(' ', 2);
				var argument = words.Length > 1 ? words[1] : "";
				var typed = argument.Split(" = ", 2);
				try
				{
					switch (words[0])
					{
						case "click": Click(argument); break;
						case "type": Type(typed[0], typed[1]); break;
						case "complete": Complete(argument); break;
						case "tap": Tap(argument); break;
						case "row": TapRow(int.Parse(argument)); break;
						case "wait": Thread.Sleep(int.Parse(argument)); break;
						default: Console.WriteLine("commands: click TEXT, type PLACEHOLDER = TEXT, complete PLACEHOLDER, tap TILE, row N, wait MS"); break;
					}
				}
				catch (Exception)
				{
					Console.WriteLine("not on this page: " + line);
				}
			}
		}
	}
}
