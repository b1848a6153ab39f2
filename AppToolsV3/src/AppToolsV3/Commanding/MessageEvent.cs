using System;
using System.Collections.Generic;
using System.Linq;

namespace AppToolsV3.Commanding
{
	/// <summary>
	/// An app-wide event by name: subscribers are held strongly until they unsubscribe, and Send
	/// calls them on the sender's thread (subscribers marshal to the UI thread themselves).
	/// </summary>
	public abstract class MessageEventBase<TCallback>
	{
		readonly List<KeyValuePair<object, TCallback>> _subscriptions = new List<KeyValuePair<object, TCallback>>();

		public string Name { get; }

		protected MessageEventBase(string name)
		{
			Name = name;
		}

		protected void Add(object subscriber, TCallback callback)
		{
			lock (_subscriptions)
				_subscriptions.Add(new KeyValuePair<object, TCallback>(subscriber, callback));
		}

		public void Unsubscribe(object subscriber)
		{
			lock (_subscriptions)
				_subscriptions.RemoveAll(s => ReferenceEquals(s.Key, subscriber));
		}

		// A copy, so that callbacks may unsubscribe while the event is sent.
		protected List<TCallback> Callbacks()
		{
			lock (_subscriptions)
				return _subscriptions.Select(s => s.Value).ToList();
		}
	}

	public class MessageEvent<TSender> : MessageEventBase<Action>
	{
		public MessageEvent(string name) : base(name) { }

		public void Subscribe(object subscriber, Action callback) => Add(subscriber, callback);

		public void Send(TSender sender)
		{
			foreach (var callback in Callbacks())
				callback();
		}
	}

	public class MessageEvent<TSender, TArgs> : MessageEventBase<Action<TArgs>>
	{
		public MessageEvent(string name) : base(name) { }

		public void Subscribe(object subscriber, Action callback) => Add(subscriber, args => callback());

		public void Subscribe(object subscriber, Action<TArgs> callback) => Add(subscriber, callback);

		public void Send(TSender sender, TArgs args)
		{
			foreach (var callback in Callbacks())
				callback(args);
		}
	}
}
