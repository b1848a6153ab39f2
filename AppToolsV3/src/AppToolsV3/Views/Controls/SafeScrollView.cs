/*
 * A ScrollView subclass that holds a public OnIsScrolling callback taking a bool.
 */
using System;
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls
{
    public class SafeScrollView : ScrollView
    {
        public Action<bool> OnIsScrolling;

        public SafeScrollView(): base()
        {
        }
    }
}
