/*
 * Displays a Message by making it the binding context for the page's XAML bindings.
 */
using Xamarin.Forms;

namespace Bongo
{
	public partial class InfoOpenedPage : ContentPage
	{
		Message _m;
		public InfoOpenedPage (Message m)
		{
			InitializeComponent ();
			_m = m;
			ConfigurePage ();
		}

		void ConfigurePage(){
			BindingContext = _m;
		}

	}
}
