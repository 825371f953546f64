using System;

namespace Cysaren.Data
{
	/// <summary>
	/// Event arguments that carry a value of the given type, if any.
	/// </summary>
	public class EventArgs<T> : System.EventArgs
	{
		public EventArgs()
		{
		}

		public EventArgs(T pValue)
		{
			Value = pValue;
		}

		public T Value { get; private set; }
	}
}
