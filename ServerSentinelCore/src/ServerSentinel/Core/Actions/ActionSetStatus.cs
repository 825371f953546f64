/*
 * When executed, overwrites the StatusFlag of the sensor passed to Execute with StatusToSet, which
 * starts as ERROR. StatusToSet is stored through SensorStatusType and shown through a
 * flag-to-string converter. The action's notification item has empty text and no balloon tip.
 * ShowAssistant opens a modal dialog bound to this action.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.Utils.Forms;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.Actions
{
	/// <summary>
	/// This action sets the status of the sensor that triggered it.
	/// </summary>
	[SentinelObject(HelpUrl = "Actions_SetStatus.html", TestButtonEnabled = false)]
	[SentinelSince(Version = "1.2.0.0")]
	[JoinedSubclass(0, ExtendsType = typeof(Action))]
	[Key(1, Column = "Action_Id")]
	public class ActionSetStatus : Action, IProvideAssistance
	{
		#region constants

		public const String cPropertyStatusToSet = "StatusToSet";
		private const String cPropertyUseSignalLight = "UseSignalLight";

		#endregion

		#region members

		/// <summary>
		/// Stays ERROR until StatusToSet is assigned, so an unconfigured action marks the sensor as
		/// failed.
		/// </summary>
		private SensorStatus m_StatusToSet = SensorStatus.ERROR;

		#endregion

		#region Action overrides

		public override String ExecuteDescription
		{
			get
			{
				return Properties.Resources.ActionSetState_ExecuteDescription.FormatString(m_StatusToSet);
			}
		}

		public override NotificationItem NotificationItem
		{
			get
			{
				// Empty title and text, with the balloon tip switched off.
				NotificationItem result = new NotificationItem(String.Empty, String.Empty);
				result.ShowBalloonTip = false;
				return result;
			}
		}

		#endregion
		#region server-sentinel properties

		[Property(TypeType = typeof(SensorStatusType))]
		[LocalizedDisplayName(typeof(ActionSetStatus), cPropertyStatusToSet)]
		[LocalizedDescription(typeof(ActionSetStatus), cPropertyStatusToSet + "_Description")]
		[System.ComponentModel.TypeConverterAttribute(typeof(SensorStatusFlagToStringConverter))]
		public virtual SensorStatus StatusToSet
		{
			get { return m_StatusToSet; }
			set { m_StatusToSet = value; }
		}

		#endregion

		#region Action overrides

		public override ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition)
		{
			// The base Execute runs first; only then is the sensor's status replaced.
			base.Execute(pSensor, pActionCondition);
			// The change is made on the SensorData of pSensor, the sensor passed in by the caller.
			pSensor.SensorData.StatusFlag = this.StatusToSet;

			return ActionResult.Successful();
		}

		#endregion

		#region IProvideAssistance Member

		public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			// The using block disposes the form once the modal dialog closes.
			using (AssistanceForm parameterForm = new Cysaren.DataModel.actioncontrols.AssistanceFormActionSetStatus())
			{
				return parameterForm.ShowDialog(pOwner, this);
			}
		}

		#endregion
	}
}
