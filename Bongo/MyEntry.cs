/*
 * Subclasses the Xamarin.Forms Entry text box, adding no behavior or state.
 */
using Xamarin.Forms;

namespace Bongo
{
    public class MyEntry : Entry
    {
        public MyEntry()
        {
        }
    }
}
