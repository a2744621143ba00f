/*
 * Boots the Xamarin.Forms app on Android as a portrait-only launcher activity, and lets shared
 * pages open other installed apps. Startup sets the layout resources, initialises dialogs and
 * Forms, subscribes to page messages, then loads App. A SpringboardPage message starts the
 * matching app's launch intent. If that throws, the catch stores a short key in
 * StaticData.AppToInstall instead.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Acr.UserDialogs;
using Xamarin.Forms;
using System;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Bongo;

namespace Bongo.Droid
{
    [Activity(Label = "Bongo", Icon = "@drawable/icon", Theme = "@style/MyTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The tab and toolbar layouts are set before base.OnCreate, because that call is where
            // the activity reads them.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            UserDialogs.Init(this);

            Forms.Init(this, bundle);

            Forms.SetTitleBarVisibility(AndroidTitleBarVisibility.Never);

            // The subscriptions are registered before App loads, so they are already in place
            // before any page exists to send them.
            RegisterMCForExternalApps();

            LoadApplication(new App());
        }

        private void RegisterMCForExternalApps()
        {
            MessagingCenter.Subscribe<SpringboardPage>(this, "opendialer", (sender) =>
            {
                StartDialler();
            });

            MessagingCenter.Subscribe<SpringboardPage>(this, "openw3w", (sender) =>
            {
                StartW3W();
            });
        }

        private async void StartDialler()
        {
            try
            {
                var intent = PackageManager.GetLaunchIntentForPackage("application.kda.nuschme");

                StartActivity(intent);
            }
            catch (Exception ex)
            {
                StaticData.AppToInstall = "nusch";
            }
        }

        private async void StartW3W()
        {
            try
            {
                var intent = PackageManager.GetLaunchIntentForPackage("com.what3words.android");

                StartActivity(intent);
            }
            catch (Exception ex)
            {
                StaticData.AppToInstall = "w3w";
            }
        }
    }
}
