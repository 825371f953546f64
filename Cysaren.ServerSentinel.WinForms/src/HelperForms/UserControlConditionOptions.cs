/*
 * Page with two labelled text boxes for a condition's name and description, laid out at fixed
 * coordinates. The Name and Description properties read and write the boxes' text directly, so the
 * control keeps no separate copy of either value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    /// <summary>
    /// General page of the condition editor: the condition's name and description.
    /// Its <see cref="Name"/> is the condition's name shown in the text box.
    /// </summary>
    public class UserControlConditionOptions : UserControl
    {
        private readonly TextBox textBoxName = new TextBox();
        private readonly TextBox textBoxDescription = new TextBox();

        public UserControlConditionOptions()
        {
            Label lLabelName = new Label { Text = "Name:", AutoSize = true, Location = new Point(8, 11) };
            Label lLabelDescription = new Label { Text = "Description:", AutoSize = true, Location = new Point(8, 43) };
            textBoxName.Location = new Point(100, 8);
            textBoxName.Width = 300;
            textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxDescription.Location = new Point(100, 40);
            textBoxDescription.Size = new Size(300, 120);
            textBoxDescription.Multiline = true;
            // The description box grows with the page in both directions, while the name box above
            // it only widens.
            textBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.AddRange(new Control[] { lLabelName, textBoxName, lLabelDescription, textBoxDescription });
            Size = new Size(420, 180);
        }

        /// <summary>
        /// Hides Control.Name with "new". Code that holds this page as a Control or UserControl
        /// gets the control's own name, not the condition name in the text box.
        /// </summary>
        public new string Name
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        public string Description
        {
            get { return textBoxDescription.Text; }
            set { textBoxDescription.Text = value; }
        }
    }
}
