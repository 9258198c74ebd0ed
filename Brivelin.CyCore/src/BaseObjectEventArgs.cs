/*
 * Carries the payload of a BaseObject event: the sending object, a description of the event,
 * optional data and a Reactive flag. Only Reactive can change after construction.
 */
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
	public class BaseObjectEventArgs : EventArgs
	{
		private readonly BaseObject sender;
		private readonly BaseObjectEventDescription description;
		private readonly object data;
		private bool reactive;

		

		/// <summary>
		/// Reactive starts false here; the four-argument overload sets it explicitly.
		/// </summary>
		public BaseObjectEventArgs( BaseObject sender, BaseObjectEventDescription description, object data)
		{
			this.sender = sender;
			this.description = description;
			this.data = data;
			this.reactive = false;
		}


		public BaseObjectEventArgs( BaseObject sender, BaseObjectEventDescription description, object data, bool reactive)
		{
			this.sender = sender;
			this.description = description;
			this.data = data;
			this.reactive = reactive;
		}
	
		public BaseObject Sender
		{
			get { return sender; }
		}

		public BaseObjectEventDescription Description
		{
			get { return this.description; }
		}

		public object Data
		{
			get { return this.data; }
		}

		public bool Reactive
		{
			get { return reactive; }
			set { reactive = value; }
		}

		public override string ToString()
		{
			// Data that is null prints as the literal text "null", and the Reactive flag prints as
			// True or False.
			return string.Format("{0}: {1} ({2}, {3})", this.sender, this.description, this.reactive, this.data != null ? this.data : "null");
		}
	}
}
