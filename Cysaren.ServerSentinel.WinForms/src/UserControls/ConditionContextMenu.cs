/*
 * Specializes the generic base context menu for Condition objects and supplies only its menu name.
 */
using System;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
	public class ConditionContextMenu : BaseTypeContextMenu<Condition>
	{
		#region Constructor

		public ConditionContextMenu()
		{
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// The caption is read from the project's resource strings rather than written into the
		/// code.
		/// </summary>
		protected override String MenuName
		{
			get { return Cysaren.ServerSentinel.GUI.Properties.Resources.ConditionContextMenu_NewCondition; }
		}

		#endregion
	}
}
