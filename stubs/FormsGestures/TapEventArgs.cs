// Stand-in for FormsGestures.TapEventArgs (package FormsGestures): the points of a tap, relative to the element.
using System;
using Xamarin.Forms;

namespace FormsGestures
{
    public class TapEventArgs : EventArgs
    {
        public TapEventArgs(params Point[] elementTouches)
        {
            ElementTouches = elementTouches;
        }

        public Point[] ElementTouches { get; }
    }
}
