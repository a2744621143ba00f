// Stand-in for Acr.UserDialogs (not served here): each dialog is printed with its text.
using System;

namespace Acr.UserDialogs
{
	public enum MaskType
	{
		Black
	}

	public class UserDialogs
	{
		public static UserDialogs Instance { get; } = new UserDialogs();

		/// <summary>
		/// Ignores the activity here, unlike Acr.UserDialogs, which keeps it to show its dialogs.
		/// </summary>
		public static void Init(object activity) { }

		public void ShowLoading(string title, MaskType maskType)
		{
			Console.WriteLine("dialog (loading): " + title);
		}

		public void ShowSuccess(string message, int timeoutMillis)
		{
			Console.WriteLine("dialog (success): " + message);
		}

		public void ShowError(string message, int timeoutMillis)
		{
			Console.WriteLine("dialog (error): " + message);
		}
	}
}
