/*
 * Subclasses the Xamarin.Forms Editor without adding any behavior or state.
 */
using Xamarin.Forms;
namespace AppToolsV3.Views.Controls.Input
{
    public class CenteredEditor : Editor
    {
        public CenteredEditor()
        {
        }
    }
}
