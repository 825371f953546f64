/*
 * A WinForms user control that shows the conditions (rules) of one sensor and lets the user append
 * new ones, with display handled by an embedded NtuModelConditions control. Setting Sensor moves
 * event subscriptions from the old sensor to the new one: the rules collection's change event,
 * when Rules is an ObservableCollection, and the sensor's new-data event. Each toolbar add button
 * appends a condition to Sensor.Rules and then scrolls the view down. When Rules is observable,
 * that append fires the collection-change handler, which hands the rules to the embedded control.
 * Sensor must be set before any add button is clicked, since those handlers use it without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.Properties;
using log4net;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
	public class NtuConditionQuickEdit : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private NtuModelConditions ntuModelConditions1;
		private System.Windows.Forms.ToolStrip toolStripConditionOptions;
		private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddCondition;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddChangeDetectingCondition;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddCombinedCondition;
		private System.Windows.Forms.Panel panel1;
		private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider;

		//-------------------------------------------------------------------------
		//--  NtuConditionQuickEdit
		//-------------------------------------------------------------------------

		public NtuConditionQuickEdit()
		{
			// Builds the child controls only; no sensor is attached until the Sensor property is
			// assigned.
			InitializeComponent();
		}
		
		//-------------------------------------------------------------------------
		//--  Dispose
		//-------------------------------------------------------------------------
		
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on explicit disposal, not during finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//-------------------------------------------------------------------------
		//--  InitializeComponent
		//-------------------------------------------------------------------------

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuConditionQuickEdit));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.toolStripConditionOptions = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAddCondition = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAddChangeDetectingCondition = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAddCombinedCondition = new System.Windows.Forms.ToolStripButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
			this.ntuModelConditions1 = new NtuModelConditions();
			this.groupBox1.SuspendLayout();
			this.toolStripConditionOptions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.ntuModelConditions1);
			this.sentinelHelpProvider.SetHelpKeyword(this.groupBox1, "welcomeconditions.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this.groupBox1, System.Windows.Forms.HelpNavigator.Topic);
			this.groupBox1.Name = "groupBox1";
			this.sentinelHelpProvider.SetShowHelp(this.groupBox1, true);
			this.groupBox1.TabStop = false;
			// 
			// toolStripConditionOptions
			// 
			this.toolStripConditionOptions.BackColor = System.Drawing.Color.Transparent;
			this.toolStripConditionOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.sentinelHelpProvider.SetHelpKeyword(this.toolStripConditionOptions, "welcomeconditions.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this.toolStripConditionOptions, System.Windows.Forms.HelpNavigator.Topic);
			this.toolStripConditionOptions.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStripConditionOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButtonHelp,
				this.toolStripButtonAddCondition,
				this.toolStripButtonAddChangeDetectingCondition,
				this.toolStripButtonAddCombinedCondition});
			resources.ApplyResources(this.toolStripConditionOptions, "toolStripConditionOptions");
			this.toolStripConditionOptions.Name = "toolStripConditionOptions";
			this.toolStripConditionOptions.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.sentinelHelpProvider.SetShowHelp(this.toolStripConditionOptions, true);
			// 
			// toolStripButtonHelp
			// 
			this.toolStripButtonHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
			this.toolStripButtonHelp.ForeColor = System.Drawing.Color.Blue;
			this.toolStripButtonHelp.Image = Resources.task_helpsensor24;
			this.toolStripButtonHelp.Name = "toolStripButtonHelp";
			this.toolStripButtonHelp.Click += new System.EventHandler(this.OnToolStripButtonHelpClick);
			// 
			// toolStripButtonAddCondition
			// 
			this.toolStripButtonAddCondition.Image = Resources.condition_normal24;
			resources.ApplyResources(this.toolStripButtonAddCondition, "toolStripButtonAddCondition");
			this.toolStripButtonAddCondition.Name = "toolStripButtonAddCondition";
			this.toolStripButtonAddCondition.Click += new System.EventHandler(this.OnAddConditionRelation);
			// 
			// toolStripButtonAddChangeDetectingCondition
			// 
			this.toolStripButtonAddChangeDetectingCondition.Image = Resources.condition_derivation24;
			resources.ApplyResources(this.toolStripButtonAddChangeDetectingCondition, "toolStripButtonAddChangeDetectingCondition");
			this.toolStripButtonAddChangeDetectingCondition.Name = "toolStripButtonAddChangeDetectingCondition";
			this.toolStripButtonAddChangeDetectingCondition.Click += new System.EventHandler(this.OnAddConditionDerivation);
			// 
			// toolStripButtonAddCombinedCondition
			// 
			this.toolStripButtonAddCombinedCondition.Image = Resources.condition_combined24;
			resources.ApplyResources(this.toolStripButtonAddCombinedCondition, "toolStripButtonAddCombinedCondition");
			this.toolStripButtonAddCombinedCondition.Name = "toolStripButtonAddCombinedCondition";
			this.toolStripButtonAddCombinedCondition.Click += new System.EventHandler(this.OnAddCombinedCondition);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.panel1, "panel1");
			this.sentinelHelpProvider.SetHelpKeyword(this.panel1, "welcomeconditions.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this.panel1, System.Windows.Forms.HelpNavigator.Topic);
			this.panel1.Name = "panel1";
			this.sentinelHelpProvider.SetShowHelp(this.panel1, true);
			// 
			// sentinelHelpProvider
			// 
			this.sentinelHelpProvider.HelpNamespace = "ServerSentinel.chm";
			// 
			// ntuModelConditions1
			// 
			resources.ApplyResources(this.ntuModelConditions1, "ntuModelConditions1");
			this.ntuModelConditions1.ConditionModel = null;
			this.sentinelHelpProvider.SetHelpKeyword(this.ntuModelConditions1, "welcomeconditions.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this.ntuModelConditions1, System.Windows.Forms.HelpNavigator.Topic);
			this.ntuModelConditions1.Name = "ntuModelConditions1";
			this.sentinelHelpProvider.SetShowHelp(this.ntuModelConditions1, true);
			// 
			// NtuConditionQuickEdit
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStripConditionOptions);
			this.sentinelHelpProvider.SetHelpKeyword(this, "welcomeconditions.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "NtuConditionQuickEdit";
			this.sentinelHelpProvider.SetShowHelp(this, true);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.toolStripConditionOptions.ResumeLayout(false);
			this.toolStripConditionOptions.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Used only by the help button handler to record a failure to open the help file.
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(NtuConditionQuickEdit));

		//-------------------------------------------------------------------------
		//--  Sensor
		//-------------------------------------------------------------------------

		public Sensor Sensor 
		{
			get { return ntuModelConditions1.Sensor; }
		
			set
			{ 
				// Unsubscribing from the old sensor first means repeated assignments do not stack
				// handlers, and events from a sensor no longer shown stop reaching this control.
				if (ntuModelConditions1.Sensor != null)
				{
					// The cast yields null when Rules is any other collection type; then additions
					// to Rules are not picked up through OnSensorRulesCollectionChanged.
					var rules = ntuModelConditions1.Sensor.Rules as ObservableCollection<Condition>;
					if (rules != null)
						rules.CollectionChanged -= OnSensorRulesCollectionChanged;
					ntuModelConditions1.Sensor.CreatedNewSensorData -= Sensor_CreatedNewSensorData;
				}
				ntuModelConditions1.Sensor = value; 
				if (value != null)
				{
					var rules = ntuModelConditions1.Sensor.Rules as ObservableCollection<Condition>;
					if (rules != null)
						rules.CollectionChanged += OnSensorRulesCollectionChanged;
					ntuModelConditions1.Sensor.CreatedNewSensorData += Sensor_CreatedNewSensorData;
				}
			}
		}

		//-------------------------------------------------------------------------
		//--  Sensor_CreatedNewSensorData
		//-------------------------------------------------------------------------

		private void Sensor_CreatedNewSensorData(object sender, EventArgs e)
		{
			// Events arriving before the handle exists or on a non-UI thread are dropped, not
			// marshalled to the UI thread.
			if (!IsHandleCreated || InvokeRequired)
				return;

			var sensor = ntuModelConditions1.Sensor;
			DataOperation.ShallowCopyObject(ntuModelConditions1.Sensor, sensor);
			// Detaching the model and sensor and clearing the components before reattaching the
			// same sensor makes the embedded control rebuild from an empty state.
			ntuModelConditions1.ConditionModel = null;
			ntuModelConditions1.Sensor = null;
			ntuModelConditions1.ConditionModel = null;
			ntuModelConditions1.ClearComponent();
			ntuModelConditions1.Sensor = sensor;
			ntuModelConditions1.ConditionModel = new List<Condition>();

			// Rules are copied into a new List, so later changes to Sensor.Rules reach the view
			// only when OnSensorRulesCollectionChanged assigns Rules again.
			foreach (Condition condition in sensor.Rules)
			{
				condition.RemoveAllEvents();
				ntuModelConditions1.ConditionModel.Add(condition);
			}

			if (IsHandleCreated && InvokeRequired == false)
				ntuModelConditions1.RecreateComponentList();
		}

		//-------------------------------------------------------------------------
		//--  OnSensorRulesCollectionChanged
		//-------------------------------------------------------------------------

		private void OnSensorRulesCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
		{
			if (!IsHandleCreated || InvokeRequired)
				return;
			// Assigns the sensor's own Rules collection as the model, replacing any copied list
			// set in Sensor_CreatedNewSensorData.
			ntuModelConditions1.ConditionModel = ntuModelConditions1.Sensor.Rules;
		}

		//-------------------------------------------------------------------------
		//--  ScrollDown
		//-------------------------------------------------------------------------

		private void ScrollDownToAddedCondition()
		{
			// Scrolls only when a vertical scrollbar is shown; new conditions are appended to the
			// end of Rules.
			if (ntuModelConditions1.VerticalScroll.Visible) 
				ntuModelConditions1.ScrollDown();
		}
		
		//-------------------------------------------------------------------------
		//--  RecreateConditionModel
		//-------------------------------------------------------------------------
		
		public void RecreateConditionModel()
		{
			// Lets the owner force the embedded control to rebuild its component list.
			ntuModelConditions1.RecreateComponentList();
		}
		
		//-------------------------------------------------------------------------
		//--  OnAddConditionRelation
		//-------------------------------------------------------------------------

		private void OnAddConditionRelation(Object pSender, EventArgs pArgs)
		{
			{
				// must do this to make sure the SensorData has at least one element
				// before any conditions are added to the list and when the sensor
				// is checked.
				SensorData sensorData = CodeGenerator.CreateSensorDataInstance(Sensor);
				// When no instance is created, the sensor keeps its current SensorData.
				if  (sensorData != null)
				{
					Sensor.SensorData = sensorData;
				}
				// Any exception from Check is swallowed, so a failed check still lets the
				// condition be added.
				try
				{
					// Only sensors implementing IUseCodeGeneration are checked, with layout
					// suspended and a CursorSwitch held by the using block for the duration of
					// Check.
					if (Sensor is IUseCodeGeneration)
					{
						SuspendLayout();
						using (new CursorSwitch())
						{
							Sensor.Check();
						}
					}
				}
                catch (SensorCheckException) { }
                catch (Exception) { }
				finally
				{
					ResumeLayout();
				}
			}

			// Create the new condition
			ConditionRelation conditionRelation = new ConditionRelation();

			// Each default action is attached only when its Id is not -1; for example, if the mail
			// action's Id is -1, only the status-error action is added, and if both are -1 the
			// condition starts with no actions.
			if (DefaultConfiguration.DefaultMailAction.Id != -1)
				conditionRelation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
			
			if (DefaultConfiguration.SetStatusErrorAction.Id != -1)
				conditionRelation.AssociatedActions.Add(DefaultConfiguration.SetStatusErrorAction);
			
			// With an observable Rules, this Add raises OnSensorRulesCollectionChanged
			// synchronously, so the model is refreshed before the scroll below.
			Sensor.Rules.Add(conditionRelation);
			ScrollDownToAddedCondition();
		}

		//-------------------------------------------------------------------------
		//--  OnAddConditionDerivation
		//-------------------------------------------------------------------------

		private void OnAddConditionDerivation(Object pSender, EventArgs pArgs)
		{
			// Change-detecting and combined conditions get neither default actions nor the
			// sensor-data preparation done for ConditionRelation.
			Condition conditionDerivation = new ConditionDerivation();
			Sensor.Rules.Add(conditionDerivation);
			ScrollDownToAddedCondition();
		}
	
		//-------------------------------------------------------------------------
		//--  OnAddCombinedCondition
		//-------------------------------------------------------------------------

		private void OnAddCombinedCondition(Object pSender, EventArgs pArgs)
		{
			Condition conditionAggregate = new ConditionList();
			Sensor.Rules.Add(conditionAggregate);
			ScrollDownToAddedCondition();
		}

		//-------------------------------------------------------------------------
		//--  OnToolStripButtonHelpClick
		//-------------------------------------------------------------------------
		
		private void OnToolStripButtonHelpClick(Object pSender, EventArgs pArgs)
		{
			try
			{
                // A failure to open help is logged and not shown to the user.
                StaticUtils.ShowHelp(this, WatchConfig.ApplicationHelpFile, "welcomeconditions.htm");
			}
			catch(Exception)
			{
                logger.ErrorFormat("Could not open help file {0}", WatchConfig.ApplicationHelpFile);
			}
		}
	}
}
