/*
 * Event data with one flag, IsError, which telling whether changed settings contain an error; it
 * defaults to true.
 */
using System;

namespace Cysaren.DataModel.Editors
{
	public class SettingsChangedEventArgs : EventArgs
	{
		public Boolean IsError {get {return m_IsError;} set {m_IsError = value;}}

		/// <summary>
		/// The parameterless form delegates with true, so new event data signals an error unless
		/// told otherwise.
		/// </summary>
		public SettingsChangedEventArgs() : this(true) { }

		private Boolean m_IsError = true;

		public SettingsChangedEventArgs(Boolean pIsError) {IsError = pIsError;}
	} // eoc
} // eons
