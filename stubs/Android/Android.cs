// Stand-in for the device's Android (Mono.Android) and Xamarin.Forms.Platform.Android: what MainActivity uses.
// The packages installed on the device are none unless the device is told; launching an app prints it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Content
{
	public class Intent
	{
		public Intent(string package)
		{
			Package = package;
		}

		public string Package { get; }
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024
	}

	public enum ScreenOrientation
	{
		Portrait = 1
	}

	public class PackageManager
	{
		public static ISet<string> InstalledPackages { get; } = new HashSet<string>();

		public Intent GetLaunchIntentForPackage(string packageName)
		{
			return InstalledPackages.Contains(packageName) ? new Intent(packageName) : null;
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public class Activity
	{
		public PackageManager PackageManager { get; } = new PackageManager();

		protected virtual void OnCreate(Bundle savedInstanceState) { }

		public void StartActivity(Intent intent)
		{
			if (intent == null)
				throw new ArgumentNullException(nameof(intent));
			Console.WriteLine("app launched: " + intent.Package);
		}
	}
}

namespace Xamarin.Forms
{
	public enum AndroidTitleBarVisibility
	{
		Default,
		Never
	}

	public static class Forms
	{
		/// <summary>
		/// Init only records the platform name here, unlike Xamarin.Forms, which also sets up its
		/// Android platform services.
		/// </summary>
		public static void Init(Android.App.Activity activity, Bundle bundle)
		{
			Device.RuntimePlatform = "Android";
		}

		public static void SetTitleBarVisibility(AndroidTitleBarVisibility visibility) { }
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		public static int TabLayoutResource { get; set; }
		public static int ToolbarResource { get; set; }

		/// <summary>
		/// Only Application.Current is set here; unlike Xamarin.Forms, nothing of the application
		/// is shown in the activity.
		/// </summary>
		protected void LoadApplication(Application application)
		{
			Application.Current = application;
		}
	}
}
