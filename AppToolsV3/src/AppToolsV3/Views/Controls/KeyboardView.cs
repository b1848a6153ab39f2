/*
 * A ContentView subclass that adds nothing to ContentView's behaviour.
 */
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls
{
    public class KeyboardView : ContentView
    {
        public KeyboardView() : base()
        {

        }
    }
}
