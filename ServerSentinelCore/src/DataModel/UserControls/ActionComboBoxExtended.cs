/*
 * Lists the available actions followed by one extra "Define new..." entry. Picking that last entry
 * raises DefineNewAction. Any other index change is forwarded through this class's own
 * SelectedIndexChanged event. While Initializing is set, nothing is raised.
 */
using System;
using System.ComponentModel;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel.UserControls
{
	public class ActionComboBoxExtended: ActionComboBox
	{
		#region Event handling
		public event EventHandler DefineNewAction;
		/// <summary>
		/// Hides the inherited ComboBox event, which is why the constructor casts to ComboBox to
		/// subscribe to the base one.
		/// </summary>
		public event EventHandler SelectedIndexChanged;
		#endregion

		#region Properties
		[Description("Set this property to the display name of the special entry \'Define new...\'"), 
			Localizable(true)]
		public string DefineNewString
		{
			get {return m_DefineNewString;}
			set 
			{
				m_DefineNewString = value;
				// Rebuilds the list so the special entry shows the new text.
				UpdateItems();
			}
		}
		private string m_DefineNewString = "Define new...";
		#endregion
		
		#region Construction

		public ActionComboBoxExtended(): base()
		{
			((System.Windows.Forms.ComboBox)this).SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
		}
		#endregion	

		protected override void AddAllItems()
		{
			base.AddAllItems();
			// Drops whatever the base added, so the list holds only the entries added below.
			Items.Clear();

			if(ActionsAvailable == null)
				ActionsAvailable = Cysaren.ServerSentinel.Model.ConfiguredObjects.Instance.AvailableActions;
				
			foreach (Cysaren.ServerSentinel.Core.Actions.Action action in ActionsAvailable)
				Items.Add(new Cysaren.DataModel.UserControls.ActionComboxItem(action));
			// Must stay last: the handler treats index Items.Count - 1 as "Define new". With three
			// actions, index 3 triggers DefineNewAction.
			Items.Add(new ImageComboBoxItem(this.DefineNewString, null));
		}

		private void OnSelectedIndexChanged(object pSender, EventArgs pArgs)
		{
			if(!Initializing)
			{
				if (SelectedIndex == (Items.Count - 1))
				{
					if (DefineNewAction != null)
					{
						DefineNewAction(this, new EventArgs());
					}
				}
				else
				{
					if (SelectedIndexChanged != null)
						SelectedIndexChanged(pSender, pArgs);
				}
			}
		}
	}
}
