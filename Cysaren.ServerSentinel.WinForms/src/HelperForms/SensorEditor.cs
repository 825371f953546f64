/*
 * Edits one Sensor at a time through a single shared form: assigning Sensor passes it to the two
 * child editors and refreshes the caption. When the form becomes visible it regenerates the sensor
 * data, posts a status message and starts the sensor in editor mode with handlers that stop
 * results from being persisted and evaluate conditions only for AllInstances. Hiding the form
 * clears the status and stops the sensor. OK validates every sensor-data rule, checking numeric
 * values against attribute bounds or the property type's MinValue/MaxValue, and keeps the form
 * open while problems remain.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using Cysaren.Utils;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.UserControls;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;
using CheckEventArgs = Cysaren.DataModel.Sensors.CheckEventArgs;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
	/// <summary>
	/// A <see cref="Form"/> that is able to show instances of <see cref="Cysaren.ServerSentinel.Core.Sensors.Sensor"/>
	/// in its main interface and to edit their properties.
	/// </summary>
	public partial class SensorEditor : Form
	{
		private Sensor m_Sensor;
		/// <summary>
		/// Created on the first read of Instance and reused after that; nothing here clears it.
		/// </summary>
		private static SensorEditor m_SensorEditor;
		private PropertyChangedEventHandler m_SensorPropertyChangedEventHandler;
		/// <summary>
		/// Set by DeleteAction and reset to false each time the form becomes visible, so it only
		/// reflects the current editing session.
		/// </summary>
		private bool m_DeletedAction;

		/// <summary>
		/// Gets or sets the sensor.
		/// </summary>
		/// <value>The sensor.</value>
		public Sensor Sensor
		{
			get
			{
				return m_Sensor;
			}
			// Both child editors receive the value even when it is null; the caption is refreshed
			// only for a non-null sensor, because UpdateFormsCaption dereferences Sensor.
			set
			{
				m_Sensor = value;
				userControlSensorEditor.Sensor = m_Sensor;
				ntuConditionQuickEdit.Sensor = m_Sensor;

				if (m_Sensor != null)
					UpdateFormsCaption();
			}
		}

		/// <summary>
		/// Gets the singleton instance of this class.
		/// </summary>
		/// <value>An instance of this class.</value>
		public static SensorEditor Instance
		{
			get
			{
				if (m_SensorEditor == null)
				{
					m_SensorEditor = new SensorEditor();
				}
				return m_SensorEditor;
			}
		}

		protected PropertyChangedEventHandler SensorPropertyChangedEventHandler
		{
			// Creates the delegate once and returns that same instance on every later call.
			get
			{
				if (m_SensorPropertyChangedEventHandler == null)
				{
					m_SensorPropertyChangedEventHandler = OnSensorPropertyChanged;
				}
				return m_SensorPropertyChangedEventHandler;
			}
		}

		public bool DeletedAction
		{
			get
			{
				return m_DeletedAction;
			}
			private set
			{
				m_DeletedAction = value;
			}
		}

		/// <summary>
		/// Requires Sensor to be set. Matches are copied with ToList before any removal so the list
		/// is not changed while it is enumerated. For example, if a rule lists actions with Ids 3,
		/// 5, 3 and pAction.Id is 3, both 3 entries go and 5 remains.
		/// </summary>
		public void DeleteAction(Action pAction)
		{
			IList<Action> associatedActions;
			foreach(Condition condition in Sensor.Rules)
			{
				associatedActions = condition.AssociatedActions;
				foreach (Action action in associatedActions.Where(x => x.Id == pAction.Id).ToList())
					associatedActions.Remove(action);
			}
			DeletedAction = true;
		}

		/// <summary>
		/// Carriage returns become '/' and line feeds become spaces, so "a\r\nb" becomes "a/ b" and
		/// fits in a one-line title. The format resource with a comment is chosen only when the
		/// comment is non-empty.
		/// </summary>
		private void UpdateFormsCaption()
		{
			string comment = null;
			if (Sensor.CommentAsString != null)
				comment = Sensor.CommentAsString.Replace('\r', '/').Replace('\n', ' ');

			this.Text = string.Format(CultureInfo.CurrentCulture,
				Sensor.CommentAsString != null && Sensor.CommentAsString.Length > 0 ? Properties.Resources.SensorEditor_Editingsensor1 : Properties.Resources.SensorEditor_Editingsensor0,
				Sensor.Name, comment);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SensorEditor"/> class.
		/// </summary>
		public SensorEditor()
		{
			InitializeComponent();
			// Set after InitializeComponent so that it is applied after the layout values loaded
			// from resources.
			splitContainer.Panel1MinSize = 270;
			Icon = ApplicationSettings.ApplicationIcon;
		}

		/// <summary>
		/// Stops checking of the <see cref="Cysaren.ServerSentinel.Core.Sensors.Sensor"/>.
		/// </summary>
		public void SensorOperationStop()
		{
			if (Sensor != null)
				Sensor.EditorDestruct();
		}

		/// <summary>
		/// Starts checking of the <see cref="Cysaren.ServerSentinel.Core.Sensors.Sensor"/>.
		/// </summary>
		public void SensorOperationStart()
		{
			// Returns early if the sensor is already initialised, so showing the form again does
			// not add the handlers a second time.
			if (Sensor == null || Sensor.LifetimeInitialized)
				return;

			Sensor.EditorInitialize();
			Sensor.AfterCheck += OnSensorAfterCheck;
			Sensor.BeforeCondition += OnSensorBeforeCondition;
		}

		public void RecreateRulesView()
		{
			ntuConditionQuickEdit.RecreateConditionModel();
		}

		private void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			string propertyName;

			if ((propertyName = pArgs.PropertyName) == null)
				return;

			// Only Name and Comment appear in the caption. A null PropertyName is ignored.
			if (propertyName == "Name" || propertyName == "Comment")
				UpdateFormsCaption();
		}

		private void OnConditionListCreateInstance(object pSender, ContextCreateNewTypeEventArgs<Condition> pArgs)
		{
			Sensor.Rules.Add(pArgs.Instance);
		}

		/// <summary>
		/// Any validation message keeps the form open. The heading is singular for one problem and
		/// plural for two or more, and the messages are joined with newlines.
		/// </summary>
		private void OnButtonOkClick(object pSender, EventArgs pArgs)
		{
			StringCollectionEx validationResults;
			string message;

			validationResults = ValidateSensor();
			if (validationResults != null)
			{
				if (validationResults.Count > 0)
				{
					message = Properties.Resources.YourConfigurationIsNotValid + Environment.NewLine + Environment.NewLine;

					if (validationResults.Count == 1)
						message += Properties.Resources.TheFollowingProblemWasFound;
					else
						message += Properties.Resources.TheFollowingProblemsWereFound;

					message += Environment.NewLine + validationResults.ToString(Environment.NewLine);

					message += Environment.NewLine;
					MessageBox.Show(message, Properties.Resources.ValidationOfTheConfigurationFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnSensorAfterCheck(object pSender, CheckEventArgs pArgs)
		{
			// Checks run from the editor are marked so that their results are not persisted.
			pArgs.PersistResult = false;
		}

		private void OnSensorBeforeCondition(object pSender, ConditionEventArgs pArgs)
		{
			// Conditions are evaluated only when the sensor's LifetimeOperation is AllInstances.
			pArgs.ProcessConditions = Sensor.LifetimeOperation == Cysaren.DataModel.Sensors.LifetimeOperation.AllInstances;
		}

		private void OnButtonCancelClick(object pSender, EventArgs pArgs)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnSensorEditorVisibleChanged(object pSender, EventArgs pArgs)
		{
			if (this.Visible)
			{
				// Freshly generated data replaces the sensor's SensorData only when generation
				// returns an instance; otherwise the existing data is kept.
				SensorData sensorData = CodeGenerator.CreateSensorDataInstance(Sensor);
				if (sensorData != null)
					this.Sensor.SensorData = sensorData;

				string sufix = Properties.Resources.SensorEditor_Editingsensor0;
				string comment = null;
				if (Sensor.CommentAsString != null && Sensor.CommentAsString.Length > 0)
				{
					sufix = Properties.Resources.SensorEditor_Editingsensor1;
					comment = Sensor.CommentAsString.Replace('\r', '/').Replace('\n', ' ');
				}

				// When the evaluation has expired, OK and both editors are disabled and the title
				// is replaced, but the sensor is still started below.
				if (EvaluationHelper.Expired)
				{
					buttonOk.Enabled = userControlSensorEditor.Enabled = ntuConditionQuickEdit.Enabled = false;
					this.Text = Properties.Resources.SensorEditor_VersionExpired;
				}
				ApplicationStatus.Instance.SetMessage(sufix, Sensor.Name, comment);
				DeletedAction = false;
				SensorOperationStart();
			}
			else
			{
				ApplicationStatus.Instance.Message = null;
				SensorOperationStop();
			}
		}

		/// <summary>
		/// While the child editor needs Enter for its own input, clearing AcceptButton stops Enter
		/// from triggering OK. The next handler restores it.
		/// </summary>
		private void OnSensorEditorKeyEnterRequiredForInput(object pSender, EventArgs pArgs)
		{
			AcceptButton = null;
		}

		private void OnSensorEditorKeyEnterNoMoreRequired(object pSender, EventArgs pArgs)
		{
			AcceptButton = buttonOk;
		}

		private void OnSensorEditorFormClosing(object pSender, FormClosingEventArgs pArgs)
		{
			// Any test still running in the child editor is aborted before the form closes.
			userControlSensorEditor.AbortTest();
		}

		private void OnSensorEditorKeyDown(object pSender, KeyEventArgs pArgs)
		{
			// The designer sets KeyPreview, so Escape reaches this handler before child controls
			// and cancels the form.
			if (pArgs.KeyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Returns null when the value is in range; otherwise it returns a message that starts with
		/// a newline. Each bound comes from the ValidationAttribute string, parsed with the current
		/// culture, or else from the type's static MinValue/MaxValue field read by reflection; an
		/// OverflowException falls back to double.MinValue/MaxValue. Both bounds are inclusive. For
		/// example, a byte property with no attribute has the range 0..255, so 300 yields the
		/// "smaller than" message with 255.
		/// </summary>
		private static string ValidateNumericValue(PropertyInfo pPropInfo, object pValue)
		{
			double minValue;
			double maxValue;

			if (string.IsNullOrEmpty(pValue.ToString()))
				return Environment.NewLine + string.Format(CultureInfo.CurrentCulture, Properties.Resources.ValueOf0MustBeSet, pPropInfo.Name);

			minValue = 0;
			maxValue = 0;

			ValidationAttribute attr = ValidationAttribute.FindAttribute(pPropInfo);

			if (attr == null || string.IsNullOrEmpty(attr.Minimum))
			{
				Object fieldValue = pPropInfo.PropertyType.InvokeMember("MinValue",
												 BindingFlags.GetField,
												 null, null, null, CultureInfo.CurrentCulture);

				try
				{
					// If the field cannot be read, the bound stays 0.
					if (fieldValue != null)
						minValue = double.Parse(fieldValue.ToString(), CultureInfo.CurrentCulture);
				}
				catch (OverflowException)
				{
					minValue = double.MinValue;
				}
			}
			else
				minValue = double.Parse(attr.Minimum, CultureInfo.CurrentCulture);

			if (attr == null || string.IsNullOrEmpty(attr.Maximum))
			{
				Object fieldValue = pPropInfo.PropertyType.InvokeMember("MaxValue",
												 BindingFlags.GetField,
												 null, null, null, CultureInfo.CurrentCulture);
				try
				{
					if (fieldValue != null)
						maxValue = double.Parse(fieldValue.ToString(), CultureInfo.CurrentCulture);
				}
				catch (OverflowException)
				{
					maxValue = double.MaxValue;
				}
			}
			else
				maxValue = double.Parse(attr.Maximum, CultureInfo.CurrentCulture);

			double value = double.Parse(pValue.ToString(), CultureInfo.CurrentCulture);

			if (value < minValue)
				return Environment.NewLine + string.Format(CultureInfo.CurrentCulture, Properties.Resources.ValueOfProperty0HasToBeGreaterThan1, pPropInfo.Name, minValue);
			else if (value > maxValue)
				return Environment.NewLine + string.Format(CultureInfo.CurrentCulture, Properties.Resources.ValueOfProperty0HasToBeSmallerThan1, pPropInfo.Name, maxValue);

			return null;
		}

		/// <summary>
		/// Only ConditionSensorData rules are checked, and AllowDuplicates is turned off for the
		/// collected messages. The result is never null, but it is empty when every rule passes.
		/// </summary>
		private StringCollectionEx ValidateSensor()
		{
			Cysaren.DataModel.Conditions.Condition condition;
			Cysaren.DataModel.Conditions.ConditionRelation relation;
			ConditionSensorData data;
			PropertyInfo propInfo;
			string errorMsg;
			StringCollectionEx validationResult = new StringCollectionEx();
			validationResult.AllowDuplicates = false;

			foreach (Cysaren.DataModel.Conditions.Condition entry in Sensor.Rules)
			{
				condition = (Cysaren.DataModel.Conditions.Condition)entry;

				relation = condition as Cysaren.DataModel.Conditions.ConditionRelation;
				if ((data = condition as Cysaren.DataModel.Conditions.ConditionSensorData) != null)
				{
					// The property is looked up by name on the runtime type of SensorData. If it
					// is not found, the range check is skipped, but the action check below still
					// runs.
					propInfo = Sensor.SensorData.GetType().GetProperty(data.PropertyName);

					if (propInfo != null)
					{
						if (propInfo.PropertyType.IsNumeric())
						{
							// The range check is skipped for the CHANGED and NOT_CHANGED
							// operators. Non-relation conditions are always range-checked.
							if (relation == null || relation.Operator != ConditionOperator.CHANGED && relation.Operator != ConditionOperator.NOT_CHANGED)
							{
								errorMsg = ValidateNumericValue(propInfo, data.Value);
								if (!string.IsNullOrEmpty(errorMsg))
									validationResult.Add(errorMsg);
							}
						}
					}
					if (condition.AssociatedActions.Count == 0)
						validationResult.Add(Environment.NewLine + Properties.Resources.AConditionShouldBeAssociatedWithAtLeastOneAction);
				}
			}

			return validationResult;
		}

		private void OnShown(object sender, EventArgs e)
		{
			// Activates the form once it is shown, so it takes focus.
			Activate();
		}
	}
}
