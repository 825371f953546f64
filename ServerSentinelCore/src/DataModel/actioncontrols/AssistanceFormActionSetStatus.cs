/*
 * Assistant form for the set-status action. InitializeComponent applies localized resources and
 * help settings, and AssistanceSteps gives the base form its two steps in order: the status step,
 * then the name and description step.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.Utils.Forms;


namespace Cysaren.DataModel.actioncontrols
{
	public class AssistanceFormActionSetStatus : AssistanceForm
	{
		#region Protection
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion Protection

		#region Construction
		public AssistanceFormActionSetStatus()
		{
			InitializeComponent();
		}
		#endregion Construction

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceFormActionSetStatus));
			this.sentinelHelpProvider = new SentinelHelpProvider();
			this.SuspendLayout();
			// 
			// sentinelHelpProvider
			// 
			resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
			// 
			// AssistanceFormActionSetStatus
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("AssistanceFormActionSetStatus.HelpKeyword"));
			this.sentinelHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("AssistanceFormActionSetStatus.HelpNavigator"))));
			this.Name = "AssistanceFormActionSetStatus";
			this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("AssistanceFormActionSetStatus.ShowHelp"))));
			this.ResumeLayout(false);

		}

		#region Members
		private System.ComponentModel.IContainer components;

		private SentinelHelpProvider sentinelHelpProvider;
		#endregion Members

		#region Assistance Form Methods
		public override AssistanceStep[] AssistanceSteps
		{
			get
			{
				return m_AssistanceSteps;
			}
		}

		/// <summary>
		/// The field initializer runs once per form, so each form gets its own step instances and
		/// controls.
		/// </summary>
		private readonly AssistanceStep[] m_AssistanceSteps =
							new AssistanceStep[]
								{
									new AssistenceStepActionSetStatus(),
									new AssistanceStepActionNameDescription()
								};
		#endregion Assistance Form Methods
	}
}
