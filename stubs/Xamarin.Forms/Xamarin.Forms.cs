// Stand-in for Xamarin.Forms (not served here): the headless part of the types and members that Bongo's
// pages, their XAML and MainActivity use, plus the calls the device makes to deliver a person's input.
// Nothing is drawn; what a person would see happen is printed to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Element
	{
		internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
		internal readonly Dictionary<System.Reflection.PropertyInfo, string> Bindings = new Dictionary<System.Reflection.PropertyInfo, string>();
		readonly List<Element> logicalChildren = new List<Element>();
		object bindingContext;

		public Element Parent { get; internal set; }

		public object BindingContext
		{
			get { return bindingContext; }
			set
			{
				bindingContext = value;
				// Bound properties are copied only when BindingContext is set, so later changes on
				// the source object are not followed, unlike Xamarin.Forms, which listens for
				// INotifyPropertyChanged.
				foreach (var binding in Bindings)
					binding.Key.SetValue(this, Xaml.Extensions.Convert(value?.GetType().GetProperty(binding.Value)?.GetValue(value), binding.Key.PropertyType));
				foreach (var child in logicalChildren)
					child.BindingContext = value;
			}
		}

		internal void AddLogicalChild(Element child)
		{
			child.Parent = this;
			logicalChildren.Add(child);
			child.BindingContext = bindingContext;
		}
	}

	public static class NameScopeExtensions
	{
		public static T FindByName<T>(this Element element, string name)
		{
			return element.Names.TryGetValue(name, out var found) ? (T)found : default(T);
		}
	}

	public class Easing
	{
		public static readonly Easing CubicIn = new Easing();
		public static readonly Easing CubicOut = new Easing();
	}

	public class VisualElement : Element
	{
		static VisualElement focused;

		public double Opacity { get; set; } = 1;
		public double Scale { get; set; } = 1;
		public bool IsVisible { get; set; } = true;
		public bool IsEnabled { get; set; } = true;
		public bool IsFocused => focused == this;

		public bool Focus()
		{
			focused = this;
			return true;
		}

		/// <summary>
		/// The scale jumps to its end value once length milliseconds have passed and easing is
		/// ignored, unlike Xamarin.Forms, which animates through the values between.
		/// </summary>
		public async Task<bool> ScaleTo(double scale, uint length = 250, Easing easing = null)
		{
			await Task.Delay((int)length);
			Scale = scale;
			return false;
		}
	}

	public class View : VisualElement
	{
		public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
	}

	public class TapGestureRecognizer
	{
		public event EventHandler Tapped;

		public void SendTapped(View sender)
		{
			Tapped?.Invoke(sender, EventArgs.Empty);
		}
	}

	public class Layout : View
	{
		public IList<View> Children { get; } = new List<View>();
	}

	public class StackLayout : Layout { }
	public class Grid : Layout { }
	public class RelativeLayout : Layout { }
	public class ScrollView : Layout { }
	public class BoxView : View { }
	public class ActivityIndicator : View
	{
		public bool IsRunning { get; set; }
	}

	public class Label : View
	{
		public string Text { get; set; }
	}

	public class ImageSource
	{
		public string File { get; set; }

		public static implicit operator ImageSource(string file) => new ImageSource { File = file };
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
	}

	public class Button : View
	{
		public string Text { get; set; }

		public event EventHandler Clicked;

		public void SendClicked()
		{
			if (IsEnabled)
				Clicked?.Invoke(this, EventArgs.Empty);
		}
	}

	public class TextChangedEventArgs : EventArgs { }

	public class Entry : View
	{
		string text;

		public string Placeholder { get; set; }

		public string Text
		{
			get { return text; }
			set
			{
				if (text == value)
					return;
				text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs());
			}
		}

		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler Completed;

		public void SendCompleted()
		{
			Completed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class WebViewSource
	{
		public string Url { get; set; }

		public static implicit operator WebViewSource(string url) => new WebViewSource { Url = url };
	}

	public class WebNavigatedEventArgs : EventArgs { }

	public class WebView : View
	{
		public WebViewSource Source { get; set; }

		public event EventHandler<WebNavigatedEventArgs> Navigated;
	}

	public class SelectedItemChangedEventArgs : EventArgs { }
	public class ItemTappedEventArgs : EventArgs { }

	public class ListView : View
	{
		object selectedItem;

		public IEnumerable ItemsSource { get; set; }

		/// <summary>
		/// ItemSelected is raised on every set, even to the same item, unlike Xamarin.Forms, which
		/// raises it only when the selection changes.
		/// </summary>
		public object SelectedItem
		{
			get { return selectedItem; }
			set
			{
				selectedItem = value;
				ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs());
			}
		}

		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		public void NotifyRowTapped(int index)
		{
			SelectedItem = ItemsSource.Cast<object>().ElementAt(index);
			ItemTapped?.Invoke(this, new ItemTappedEventArgs());
		}
	}

	public interface INavigation
	{
		IReadOnlyList<Page> ModalStack { get; }
		Task PushAsync(Page page);
		Task PushModalAsync(Page page);
		Task<Page> PopModalAsync();
	}

	class PageNavigation : INavigation
	{
		readonly Page page;

		public PageNavigation(Page page)
		{
			this.page = page;
		}

		public IReadOnlyList<Page> ModalStack => Application.Current.ModalPages;

		public Task PushAsync(Page pushed)
		{
			((NavigationPage)page.Parent).Push(pushed);
			pushed.SendAppearing();
			return Task.CompletedTask;
		}

		public Task PushModalAsync(Page pushed)
		{
			Application.Current.ModalPages.Add(pushed);
			pushed.SendAppearing();
			return Task.CompletedTask;
		}

		public Task<Page> PopModalAsync()
		{
			var popped = Application.Current.ModalPages.Last();
			Application.Current.ModalPages.Remove(popped);
			Console.WriteLine("page closed: " + popped.GetType().Name);
			Application.Current.ShownPage.SendAppearing();
			return Task.FromResult(popped);
		}
	}

	public class Page : VisualElement
	{
		public Page()
		{
			Navigation = new PageNavigation(this);
		}

		public string Title { get; set; }
		public bool IsBusy { get; set; }
		public INavigation Navigation { get; }

		protected virtual void OnAppearing() { }

		public void SendAppearing()
		{
			Console.WriteLine("page shown: " + GetType().Name + (Title == null ? "" : " \"" + Title + "\""));
			OnAppearing();
		}
	}

	public class ContentPage : Page
	{
		public View Content { get; set; }
	}

	public class NavigationPage : Page
	{
		readonly List<Page> pages = new List<Page>();

		public NavigationPage(Page root)
		{
			Push(root);
		}

		public Page CurrentPage => pages.Last();

		public static void SetHasNavigationBar(Page page, bool value) { }

		internal void Push(Page page)
		{
			page.Parent = this;
			pages.Add(page);
		}
	}

	public class Application : Element
	{
		internal readonly List<Page> ModalPages = new List<Page>();
		Page mainPage;

		public Application()
		{
			Current = this;
		}

		public static Application Current { get; set; }

		public Page MainPage
		{
			get { return mainPage; }
			set
			{
				mainPage = value;
				ShownPage.SendAppearing();
			}
		}

		internal Page ShownPage => ModalPages.LastOrDefault() ?? (mainPage as NavigationPage)?.CurrentPage ?? mainPage;
	}

	public static class MessagingCenter
	{
		static readonly List<(string Message, Type Sender, Delegate Callback)> subscriptions = new List<(string, Type, Delegate)>();

		/// <summary>
		/// The subscriber argument is ignored here, unlike Xamarin.Forms, which keeps it so that
		/// Unsubscribe can remove the subscription.
		/// </summary>
		public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
		{
			lock (subscriptions)
				subscriptions.Add((message, typeof(TSender), callback));
		}

		public static void Send<TSender>(TSender sender, string message) where TSender : class
		{
			List<Delegate> callbacks;
			lock (subscriptions)
				callbacks = subscriptions.Where(s => s.Message == message && s.Sender == typeof(TSender)).Select(s => s.Callback).ToList();
			foreach (Action<TSender> callback in callbacks)
				callback(sender);
		}

		public static void ClearSubscribers()
		{
			lock (subscriptions)
				subscriptions.Clear();
		}
	}

	public static class Device
	{
		public static string RuntimePlatform { get; set; }

		public static T OnPlatform<T>(T iOS, T Android, T WinPhone)
		{
			return RuntimePlatform == "iOS" ? iOS : RuntimePlatform == "Android" ? Android : WinPhone;
		}

		public static void OpenUri(Uri uri)
		{
			Console.WriteLine("address opened: " + uri);
		}

		/// <summary>
		/// The callback runs on a thread-pool thread and also stops once another Application
		/// becomes current, unlike Xamarin.Forms, which runs it on the main thread until it returns
		/// false.
		/// </summary>
		public static void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			var application = Application.Current;
			Task.Run(async () =>
			{
				do
					await Task.Delay(interval);
				while (application == Application.Current && callback());
			});
		}
	}
}
