/*
 * Delegate signature for handlers that receive a sender and TouchActionEventArgs.
 */
using System;

namespace TouchTracking
{
	public delegate void TouchActionEventHandler(Object sender, TouchActionEventArgs args);
}
