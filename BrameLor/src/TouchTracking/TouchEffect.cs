/*
 * Defines a Xamarin.Forms routing effect that re-raises touches as a TouchAction event, whose
 * arguments carry a touch id, action type, location and whether the touch is in contact.
 * OnTouchAction is the entry point that forwards one touch to every subscriber.
 */
using System;
using Xamarin.Forms;

namespace TouchTracking
{
    public class TouchEffect : RoutingEffect
    {
        public event TouchActionEventHandler TouchAction;

        /// <summary>
        /// Xamarin.Forms resolves the platform effect from this combined group-and-effect name, so
        /// it must match the platform-side registration.
        /// </summary>
        public TouchEffect() : base("de.seltefen.TouchEffect")
        {
        }

        public bool Capture { set; get; }

        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            // With no subscribers the null-conditional call does nothing.
            TouchAction?.Invoke(element, args);
        }
    }

    public class TouchActionEventArgs : EventArgs
    {
        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }

        public long Id { private set; get; }

        public TouchActionType Type { private set; get; }

        public Point Location { private set; get; }

        public bool IsInContact { private set; get; }
    }
}
