/*
 * Wizard step that edits the name and description of an IDescriptive object. The constructor
 * builds a two-row table of labels and text boxes. Assigning EditObject fills the boxes,
 * ValidToGoOn requires a name, and ApplySettings copies both texts back to the given object.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// The first step of the action assistants: the name and the description of the action.
    /// </summary>
    public class AssistanceStepActionNameDescription : AssistanceStep
    {
        private readonly TextBox textBoxName;

        private readonly TextBox textBoxDescription;

        public AssistanceStepActionNameDescription()
        {
            // The first column autosizes to the labels and the second takes the remaining width
            // for the text boxes.
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 2, AutoSize = true };
            this.textBoxName = new TextBox { Dock = DockStyle.Fill, Name = "textBoxName" };
            this.textBoxDescription = new TextBox { Dock = DockStyle.Fill, Name = "textBoxDescription", Multiline = true, Height = 60 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = Resources.Name, AutoSize = true }, 0, 0);
            layout.Controls.Add(this.textBoxName, 1, 0);
            layout.Controls.Add(new Label { Text = Resources.Description, AutoSize = true }, 0, 1);
            layout.Controls.Add(this.textBoxDescription, 1, 1);
            this.Controls.Add(layout);
            // Each edit of the name raises PropertyChanged for ValidToGoOn, so listeners re-read
            // whether the step may continue.
            this.textBoxName.TextChanged += (pSender, pArgs) => this.OnPropertyChanged(new PropertyChangedEventArgs("ValidToGoOn"));
        }

        public override string Title
        {
            get { return Resources.AssistanceStepNameDescriptionTitle; }
        }

        public override string SubTitle
        {
            get { return Resources.AssistanceStepNameDescriptionSubTitle; }
        }

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }

            // The base class stores the object first. Only IDescriptive objects fill the boxes;
            // for any other value the boxes keep their current text.
            set
            {
                base.EditObject = value;

                var descriptive = value as IDescriptive;
                if (descriptive != null)
                {
                    this.textBoxName.Text = descriptive.Name;
                    this.textBoxDescription.Text = descriptive.Description;
                }
            }
        }

        public override bool ValidToGoOn
        {
            // An empty name blocks the step. The description may stay empty.
            get { return !string.IsNullOrEmpty(this.textBoxName.Text); }
        }

        /// <summary>
        /// Writes both texts to the given object only if it is IDescriptive; any other object is
        /// left unchanged.
        /// </summary>
        public override void ApplySettings(object pEditObject)
        {
            var descriptive = pEditObject as IDescriptive;
            if (descriptive != null)
            {
                descriptive.Name = this.textBoxName.Text;
                descriptive.Description = this.textBoxDescription.Text;
            }
        }
    }
}
