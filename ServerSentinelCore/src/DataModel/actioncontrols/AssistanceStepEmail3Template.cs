/*
 * A wizard page for editing the subject and body templates of an e-mail notification action.
 * Assigning EditObject builds a template variable context from the sensor, sensor data, action and
 * condition of the attached test context. It then fills the subject box and body editor with the
 * stored templates as they are. ApplySettings writes both texts back into the action. Two events report whether the Return key is needed for input, and the protected helpers
 * raise them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using log4net;

using Cysaren.Utils;
using Cysaren.Utils.Forms;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;

namespace Cysaren.DataModel.actioncontrols {
	/// <summary>
	/// Description of AssistanceStepEmailTemplate.
	/// </summary>
	public class AssistanceStepEmail3Template : AssistanceStep, IRequireReturnKey{
		private static readonly ILog logger = LogManager.GetLogger(typeof(AssistanceStepEmail3Template));
		/// <summary>
		/// Creates the subject box, its label and the multi-line variable editor. It applies their
		/// localized layout from resources while layout is suspended, and it hooks the subject
		/// box's Enter event.
		/// </summary>
		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(AssistanceStepEmail3Template));
			this.textBoxSubject = new TextBox();
			this.labelSubject = new Label();
			this.variableTextEditor1 = new VariableTextEditor();
			base.SuspendLayout();
			// 
			// textBoxSubject
			// 
			resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
			this.textBoxSubject.Name = "textBoxSubject";
			this.textBoxSubject.Enter += new EventHandler(OnTextBoxFocusEnter);
			// 
			// labelSubject
			// 
			resources.ApplyResources(this.labelSubject, "labelSubject");
			this.labelSubject.Name = "labelSubject";
			// 
			// variableTextEditor1
			// 
			resources.ApplyResources(this.variableTextEditor1, "variableTextEditor1");
			this.variableTextEditor1.MultiLine = true;
			this.variableTextEditor1.Name = "variableTextEditor1";
			// 
			// AssistanceStepEmailTemplate
			// 
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.variableTextEditor1);
			this.Controls.Add(this.labelSubject);
			this.Controls.Add(this.textBoxSubject);
			this.Name = "AssistanceStepEmailTemplate";
			base.ResumeLayout(false);
			base.PerformLayout();

		}
		private IContainer components;
		private TextBox textBoxSubject;
		private Label labelSubject;

		private VariableTextEditor variableTextEditor1;
		private EventHandler keyEnterRequiredForInputHandler;
		private EventHandler keyEnterNoMoreRequiredHandler;

		/// <summary>
		/// Raises KeyEnterRequiredForInput with this page as sender; with no subscriber nothing
		/// happens.
		/// </summary>
		protected void OnKeyEnterRequiredForInput() {
			if (keyEnterRequiredForInputHandler != null)
				keyEnterRequiredForInputHandler(this, new EventArgs());
		}

		protected void OnKeyEnterNoMoreRequired() {
			var returnRequired = keyEnterNoMoreRequiredHandler;
			if (returnRequired != null)
				keyEnterNoMoreRequiredHandler(this, new EventArgs());
		}
		/// <summary>
		/// The controls must exist before EditObject is assigned, because its setter writes
		/// straight into them.
		/// </summary>
		public AssistanceStepEmail3Template ():base () {
			this.InitializeComponent();
		}

		
				     #region DELEGATE Overrides In AssistanceStep
         
		/// <summary>
		/// Each accessor reads the current delegate, builds the combined list and stores it only if
		/// the field still holds the value read; otherwise it retries with the fresh value, so
		/// concurrent subscriptions are not lost and no lock is needed.
		/// </summary>
		public event EventHandler KeyEnterRequiredForInput {
			add {
				   EventHandler kp_temp, kp_orig, kp_new;
				   kp_temp = keyEnterRequiredForInputHandler;
				   do {
				   kp_orig = kp_temp;
				   kp_new = (EventHandler)System.Delegate.Combine(kp_orig, value);
				   kp_temp = System.Threading.Interlocked.CompareExchange(ref keyEnterRequiredForInputHandler, kp_new, kp_orig);
				   } while (kp_temp != kp_orig);
			}
			remove {
				   EventHandler kp_temp, kp_orig, kp_new;
				   kp_temp = keyEnterRequiredForInputHandler;
				   do {
				   kp_orig = kp_temp;
				   kp_new = (EventHandler)System.Delegate.Remove(kp_orig, value);
				   kp_temp = System.Threading.Interlocked.CompareExchange(ref keyEnterRequiredForInputHandler, kp_new, kp_orig);
				   } while (kp_temp != kp_orig);
			}
			
		}
		/// <summary>
		/// Uses the same compare-and-retry loop as KeyEnterRequiredForInput, on the other handler
		/// field.
		/// </summary>
		public event EventHandler KeyEnterNoMoreRequired {
			add {
				   EventHandler lz_temp, lz_orig, lz_new;
				   lz_temp = keyEnterNoMoreRequiredHandler;
				   do {
				   lz_orig = lz_temp;
				   lz_new = (EventHandler)System.Delegate.Combine(lz_orig, value);
				   lz_temp = System.Threading.Interlocked.CompareExchange(ref keyEnterNoMoreRequiredHandler, lz_new, lz_orig);
				   } while (lz_temp != lz_orig);
			}
			remove {
				   EventHandler lz_temp, lz_orig, lz_new;
				   lz_temp = keyEnterNoMoreRequiredHandler;
				   do {
				   lz_orig = lz_temp;
				   lz_new = (EventHandler)System.Delegate.Remove(lz_orig, value);
				   lz_temp = System.Threading.Interlocked.CompareExchange(ref keyEnterNoMoreRequiredHandler, lz_new, lz_orig);
				   } while (lz_temp != lz_orig);
			}
			
		}
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}
			#region Implementation of IAssistanceStep

		/// <summary>
		/// Gets or sets the title for the AssistantStep.
		/// </summary>
		/// <value></value>
		public override string Title {
			get { return global::Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepTemplateTitle; }
		}

		/// <summary>
		/// Gets or sets the secondary title for the AssistantStep.
		/// </summary>
		/// <value></value>
		public override string SubTitle {
			get { return global::Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepTemplateSubTitle; }
		}

		/// <summary>
		/// Gets or sets a bool to indicate if an assistanceform switch to the next create step.
		/// </summary>
		/// <value></value>
		public override bool ValidToGoOn {
			// Always true, so the wizard never blocks on this page, even with empty templates.
			get { return true; }
		}

		/// <summary>
		/// Gets or sets the actual editobject (normally the action) that stores all settings from the assistance step.
		/// </summary>
		/// <value></value>
		public override object EditObject {
			get { 	
				return base.EditObject; 
			}
			set {
				base.EditObject = value;
				Type sensorDataType = null;
				Type sensorType = null;
				Type testDataType = null;
				Type conditionType = null;
				
				// Objects that are not actions are only stored in the base class; nothing is
				// loaded.
				var action = value as global::Cysaren.ServerSentinel.Core.Actions.Action;
				if (action == null)
					return;
				// Template variables are known only when the action's Tag holds a test context
				// (not so when it is opened from the action log); the saved templates are loaded
				// either way, as ApplySettings writes the shown texts back.
				if (action.Tag is global::Cysaren.DataModel.Editors.Grid.ActionTestContext) {
					var context = action.Tag as global::Cysaren.DataModel.Editors.Grid.ActionTestContext;
					context.TemplateEngine = TemplateEngineWrapper.TemplateEngine;
					sensorType = context.Sensor.GetType();
					sensorDataType = context.Sensor.SensorData.GetType();
					// The test data type is the action's own runtime type.
					testDataType = action.GetType();
					conditionType = context.Condition.GetType();
                	this.variableTextEditor1.TemplateVariableContext = TemplateEngineWrapper.CreateTemplateContext(sensorType, sensorDataType, testDataType, conditionType, true);
				}
				var emt = value as global::Cysaren.ServerSentinel.Core.Actions.ActionNotificationEmail;
				if (emt == null)
					return;
				//load saved templates
				// The templates are shown as stored, as ApplySettings writes the shown texts
				// back and the action fills no {n} items when it sends.
				if (!string.IsNullOrEmpty(emt.SubjectTemplate))
					this.textBoxSubject.Text = emt.SubjectTemplate;
				if (!string.IsNullOrEmpty(emt.MessageTemplate))
					this.variableTextEditor1.Text = emt.MessageTemplate;
				// A fixed message fills the body only when no body template is stored, so it
				// does not replace one.
				else if (emt.FixedDefinedMessage)
					this.variableTextEditor1.Text = emt.Message;
			}
		}

		/// <summary>
		/// The base class runs its own handling first. Then the texts are stored exactly as the
		/// controls show them.
		/// </summary>
		public override void ApplySettings(object pEditObject) {
			base.ApplySettings(pEditObject);
			
			var emt = pEditObject as global::Cysaren.ServerSentinel.Core.Actions.ActionNotificationEmail;
			if (emt == null)
				return;
			
			//save templates in action
			emt.SubjectTemplate = this.textBoxSubject.Text;
            emt.MessageTemplate = this.variableTextEditor1.Text;
		}
		/// <summary>
		/// Raises KeyEnterRequiredForInput only when the sender is both a TextBox and the variable
		/// editor.
		/// </summary>
		void OnTextBoxFocusEnter(object sender, EventArgs pArgs) {
			var tb = sender as TextBox;
			if (tb != null && sender == this.variableTextEditor1)
				this.OnKeyEnterRequiredForInput();
		}
		/// <summary>
		/// Always raises KeyEnterNoMoreRequired, whatever the sender.
		/// </summary>
		void OnTextBoxFocusLeave(object pSender, EventArgs pArgs) {
			this.OnKeyEnterNoMoreRequired();
		}
		#endregion
                                               #endregion
	}
}
