using System;
using System.Collections.Generic;

namespace GalraFen
{
	// Events that native callbacks add, from any thread, and that Update runs on the main thread in the order they came.
	public class CallbackEvents
	{
		private readonly Queue<Action> events = new Queue<Action>();

		public void AddEvent(Action callbackEvent)
		{
			lock(events)
			{
				events.Enqueue(callbackEvent);
			}
		}

		// An event added while these run waits for the next call.
		public void TryInvokeEvents()
		{
			Action[] pending;
			lock(events)
			{
				pending = events.ToArray();
				events.Clear();
			}
			foreach(Action callbackEvent in pending)
			{
				callbackEvent();
			}
		}
	}
}
