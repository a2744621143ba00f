using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Bongo.Helpers
{
  /// <summary>
  /// This is the Settings static class that can be used in your Core solution or in any
  /// of your client applications. All settings are laid out the same exact way with getters
  /// and setters. 
  /// </summary>
  public static class Settings
  {
    /// <summary>
    /// Renaming this key leaves any previously saved email unread.
    /// </summary>
    private const string EmailKey = "email_key";
    private static readonly string EmailDefault = string.Empty;

    private static ISettings AppSettings
    {
      get
      {
        return CrossSettings.Current;
      }
    }

    public static string Email
    {
      get
      {
        // Returns an empty string, not null, until an email has been stored under this key.
        return AppSettings.GetValueOrDefault (EmailKey, EmailDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue (EmailKey, value);
      }
    }
  }
}
