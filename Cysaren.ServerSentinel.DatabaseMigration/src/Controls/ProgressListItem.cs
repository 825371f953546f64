using System;
using System.ComponentModel;
using Cysaren.DataModel.Interfaces;


namespace Cysaren.ServerSentinel.DatabaseMigration.Controls
{
	/// <summary>
	/// Represents an item in a <see cref="ProgressList"/>.
	/// </summary>
	public sealed class ProgressListItem : INotifyPropertyChanged, IActivatable
	{
		/// <summary>
		/// Gets or sets the description of the progress item.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Gets or sets the state of the progress item.
		/// </summary>
		public ProgressListItemStates State
		{
			get { return m_State; }
			set
			{
				if (m_State != value)
				{
					m_State = value;

					if (StateChanged != null)
					{
						StateChanged(this, null);
					}
				}
			}
		}

		string				m_Description;
		ProgressListItemStates m_State;

		/// <summary>
		/// Occurs when the state of the progress item changes.
		/// </summary>
		public event EventHandler StateChanged;

		/// <summary>
		/// Initializes a new instance of the ProgressListItem class.
		/// </summary>
		public ProgressListItem()
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the ProgressListItem class.
		/// </summary>
		/// <param name="pDescription">The description to use for the progress item.</param>
		public ProgressListItem(string pDescription)
		{
			m_Description = pDescription;
		}

		bool IActivatable.Active
		{
			get;
			set;
		}

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add { }
			remove { }
		}
	}
}
