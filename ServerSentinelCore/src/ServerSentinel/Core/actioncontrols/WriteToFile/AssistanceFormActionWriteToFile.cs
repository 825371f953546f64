/*
 * Sets up a write-to-file action as a wizard whose steps come from AssistanceSteps in array order:
 * file settings first, then the text template, then the action's name and description, with the
 * form tied to a help topic.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.actioncontrols;
using Cysaren.Utils.Forms;


namespace Cysaren.ServerSentinel.Core.actioncontrols.WriteToFile
{
	#region AssistanceFormActionWriteToFile class

	public class AssistanceFormActionWriteToFile : AssistanceForm
	{
		public AssistanceFormActionWriteToFile()
		{
			InitializeComponent();
		}

		public override AssistanceStep[] AssistanceSteps
		{
			get { return m_AssistanceSteps; }
		}
		/// <summary>
		/// Built once per form instance; the getter hands back this same array, and the same step
		/// objects, each time.
		/// </summary>
		private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[]
		{
			new AssistanceStepFileSettings(),
			new AssistanceStepTextTemplate(),
			new AssistanceStepActionNameDescription()
		};

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(AssistanceFormActionWriteToFile));
			sentinelHelpProvider = new DataModel.SentinelHelpProvider();
			SuspendLayout();
			sentinelHelpProvider.HelpNamespace = typeof(SentinelHelpProvider).FullName;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			sentinelHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			Name = "AssistanceFormActionWriteToFile";
			sentinelHelpProvider.SetShowHelp(this, true);
			ResumeLayout(false);
		}

		private IContainer components;
		private SentinelHelpProvider sentinelHelpProvider;

		#endregion
	}

	#endregion
}
