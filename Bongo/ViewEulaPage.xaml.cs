/*
 * Displays the license text, read from an embedded assembly resource, in a label, and closes
 * itself as a modal page when the return button is clicked.
 */
using System;
using System.Reflection;
using System.IO;
using Xamarin.Forms;

namespace Bongo
{
    public partial class ViewEulaPage : ContentPage
    {
        public ViewEulaPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent so labelEula exists when its text is set.
            LoadEula();
        }

        public void LoadEula()
        {
            try
            {
                var assembly = typeof(ViewEulaPage).GetTypeInfo().Assembly;
                // Returns null if the resource is absent; the reader then throws and the label is
                // left unset.
                Stream stream = assembly.GetManifestResourceStream("Bongo.EULA.txt");
                string text = string.Empty;
                using (var reader = new StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }

                labelEula.Text = text;
            }
            catch (Exception)
            {
            }
        }

        void btnReturnClicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
