using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Cysaren.Utils;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
	/// <summary>
	/// A derived <see cref="System.Windows.Forms.UserControl"/> that creates a number of NtuControlCondition UserControl
	/// objects based on the Conditions supplied as a model to this class.
	/// </summary>
	public class NtuModelConditions : UserControl
	{
		private	RemoteResource			m_RemoteResource;
		private	readonly NotifyCollectionChangedEventHandler		m_CollectionChangedEventHandler;
		private	IList<Condition>	m_ConditionModel;
		private	Sensor					m_Sensor;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The data model that holds <see cref="Jam.DataModel.Conditions.Condition"/> objects to increments of a user control.
		/// </summary>
		public	IList<Condition> ConditionModel
		{
			get
			{
				return m_ConditionModel;
			}
			set
			{
				{
					var collection = m_ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged -= m_CollectionChangedEventHandler;
				}

				m_ConditionModel = value;

				{
					var collection = m_ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged += m_CollectionChangedEventHandler;
				}

				// Since I have a new collection the components are recreated.
				RecreateComponentList();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Sensor Sensor
		{
			get
			{
				return m_Sensor;
			}
			set
			{
				if(null != m_Sensor)
					m_Sensor.PropertySensorDataChanged -= OnSensorPropertySensorDataChanged;

				m_Sensor = value;

				if (null == m_Sensor)
				{
					ConditionModel = null;
					return;
				}

				if (null != m_RemoteResource)
					m_RemoteResource.RemoteAssembly -= OnRemoteResourceGetRemoteAssembly;

				m_RemoteResource = new RemoteResource();
				m_RemoteResource.StringResourceBasename = "Sentinel.GUI.Properties.Resources";

				m_RemoteResource.RemoteAssembly += OnRemoteResourceGetRemoteAssembly;

				// Create the list of conditions.
				ConditionModel = m_Sensor.Rules;

				m_Sensor.PropertySensorDataChanged += OnSensorPropertySensorDataChanged;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public NtuModelConditions()
		{
			m_CollectionChangedEventHandler =
				OnModelCollectionChanged;
			InitializeComponent();
		}

		private void OnModelCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
		{
			switch (pArgs.Action)
			{
				case NotifyCollectionChangedAction.Add:
					RecreateComponentList();
					break;
				case NotifyCollectionChangedAction.Remove:
					RecreateComponentList();
					break;
				case NotifyCollectionChangedAction.Replace:
					break;
				case NotifyCollectionChangedAction.Move:
					break;
				case NotifyCollectionChangedAction.Reset:
					RecreateComponentList();
					break;
				default:
					RecreateComponentList();
					break;
			}
		}

		public void ScrollDown()
		{
			if (Controls.Count > 0)
				this.ScrollControlIntoView(this.Controls[0]);
		}

		/// <summary>
		///  This method is used to cause this UserControl to remove all components
		///  that may have been added by RecreateComponents().
		/// </summary>
		public void ClearComponent()
		{
			try
			{
				SuspendLayout();

				int i = Controls.Count - 1;

				while (i >= 0)
				{
					Controls[i].Dispose();
					i--;
				}
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		/// <summary>
		///  This method uses the current value of the ConditionModel
		///  property to determine what components will be added to this UserControl.
		/// </summary>
		public void RecreateComponentList()
		{
			/// Cause this UserControl to no longer preform any layout operations.
			/// I also dispose of all the NtuControlCondition UserControl objects that
			/// I created so that they do not take up system resources in the form
			/// of pens, handles and brushes.
			try
			{
				SuspendLayout();

				int i = Controls.Count - 1;

				while (i >= 0)
				{
					Controls[i].Dispose();
					i--;
				}

				if (null != ConditionModel)
				{
					// Walk the Conditions in reverse order.
					Condition[] conditions = ConditionModel.ToArray();

					int j = (conditions.Length) - 1;
					int q = 0;

					while (j >= 0)
					{
						if (conditions[j] is ConditionRelation)
						{
							NtuControlConditionRelation ntu = new NtuControlConditionRelation();
							ntu.BeginInit();
							ntu.Datatype = Sensor.SensorData.GetType();
							ntu.ConditionToEdit = (ConditionRelation)conditions[j];
							ntu.Dock = DockStyle.Top;
							ntu.TabIndex = q;
							ntu.RemoteResource = m_RemoteResource;
							ntu.SensorContext = Sensor;
							ntu.CreateCondition();
							ntu.RecreateActionList(ntu.ConditionToEdit.AssociatedActions);
							ntu.ClickedDeleteCondition += OnDeleteConditionClicked;
							ntu.MovedDownCondition += OnNtuControlConditionMovedDownCondition;
							ntu.MovedUpCondition += OnNtuControlConditionMovedUpCondition;
							ntu.TabIndex = j + 1;

							// We add the control first so it can bubble up the windows messages fo its dialogs.
							this.Controls.Add(ntu);

							ntu.EndInit();

							q++;
						}
						j--;
					}

					// If we have no conditions display that to the user.
					if (Controls.Count <= 0)
					{
						var label = new Label();
						label.Text = Properties.Resources.NtuModelCondition_NoConditionsDefinedForSensor;
						label.Margin = new Padding(20);
						label.Dock = DockStyle.Top;
						this.Controls.Add(label);
					}
				}
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		private void OnNtuControlConditionMovedUpCondition(object pSender, EventArgs pArgs)
		{
			var conditioDoControl = pSender as NtuControlCondition;
			if (null != conditioDoControl)
			{
				ConditionSensorData condition = conditioDoControl.ConditionToEdit;

				int index = ConditionModel.IndexOf(condition);
				if (index > 0)
				{
					var collection = ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged -= m_CollectionChangedEventHandler;

					ConditionModel.RemoveAt(index);
					ConditionModel.Insert(index - 1, condition);

					collection = ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged += m_CollectionChangedEventHandler;
				}
			}

			RecreateComponentList();
		}

		private void OnNtuControlConditionMovedDownCondition(object pSender, EventArgs pArgs)
		{
			var conditionToControl = pSender as NtuControlCondition;
			if (null != conditionToControl)
			{
				ConditionSensorData condition = conditionToControl.ConditionToEdit;

				int index = ConditionModel.IndexOf(condition);
				if (index < ConditionModel.Count - 1)
				{
					var collection = ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged -= m_CollectionChangedEventHandler;

					ConditionModel.RemoveAt(index);
					ConditionModel.Insert(index + 1, condition);

					collection = ConditionModel as INotifyCollectionChanged;
					if (null != collection)
						collection.CollectionChanged += m_CollectionChangedEventHandler;
				}
			}

			RecreateComponentList();
		}

		private void OnDeleteConditionClicked(object pSender, EventArgs pArgs)
		{
			var conditionToControl = pSender as NtuControlCondition;
			if(null != conditionToControl)
			{
				var condition = conditionToControl.ConditionToEdit;

				var resultConfirm = StaticUtils.DialogDeleteCondition(condition);
				if (DialogResult.Yes == resultConfirm)
				{
					ConditionModel.Remove(condition);
					ConfiguredObjects.Instance.RemovableCondtions.Add(condition);
				}
			}
		}

		private void OnRemoteResourceGetRemoteAssembly(object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs)
		{
			if (null != Sensor)
				pArgs.RemoteAssembly = Sensor.GetType().Assembly;
		}

		private void OnSensorPropertySensorDataChanged(object pSender, EventArgs pArgs)
		{
		}

		/// <summary>
		/// The clean up code.
		/// </summary>
		/// <param name="disposing">Allows the base class to dispose of managed resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != m_Sensor)
					m_Sensor.PropertySensorDataChanged -= OnSensorPropertySensorDataChanged;

				var collection = m_ConditionModel as INotifyCollectionChanged;
				if (null != collection)
					collection.CollectionChanged -= m_CollectionChangedEventHandler;

				if (null != this.components)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuModelConditions));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "NtuModelConditions";
			this.ResumeLayout(false);
		}
	}
}
