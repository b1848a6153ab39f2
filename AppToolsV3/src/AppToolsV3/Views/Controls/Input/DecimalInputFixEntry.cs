/*
 * Subclasses the Xamarin.Forms Entry, adding no members beyond an empty constructor.
 */
using Xamarin.Forms;
using P42.Utils;

namespace AppToolsV3.Views.Controls.Input
{
    public class DecimalInputFixEntry : Entry
    {
        public DecimalInputFixEntry()
        {
    
        }
    }
}
