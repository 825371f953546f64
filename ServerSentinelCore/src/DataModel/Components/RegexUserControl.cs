using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Components
{
    /// <summary>
    /// Edits one parsing rule of the HTTP sensor: a name and the regular expression whose match becomes the value of that name.
    /// </summary>
    public class RegexUserControl : UserControl
    {
        private readonly TextBox textBoxName;

        private readonly TextBox textBoxRegex;

        public RegexUserControl()
        {
            this.textBoxName = new TextBox { Dock = DockStyle.Left, Width = 120, Name = "textBoxName" };
            this.textBoxRegex = new TextBox { Dock = DockStyle.Fill, Name = "textBoxRegex" };
            this.Controls.Add(this.textBoxRegex);
            this.Controls.Add(this.textBoxName);
            this.Height = this.textBoxName.PreferredHeight;
        }

        /// <summary>
        /// Empties the rule.
        /// </summary>
        public void Clear()
        {
            this.textBoxName.Text = string.Empty;
            this.textBoxRegex.Text = string.Empty;
        }

        /// <summary>
        /// Gets whether the rule is empty or its regular expression is valid.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                new System.Text.RegularExpressions.Regex(this.textBoxRegex.Text);
                return true;
            }
            catch (System.ArgumentException)
            {
                return string.IsNullOrEmpty(this.textBoxName.Text);
            }
        }

        /// <summary>
        /// Gets or sets the rule shown; an empty name gives no rule.
        /// </summary>
        public HttpSensor_ParsingData UsedRegex
        {
            get
            {
                if (string.IsNullOrEmpty(this.textBoxName.Text))
                {
                    return null;
                }

                return new HttpSensor_ParsingData(this.textBoxName.Text, this.textBoxRegex.Text);
            }

            set
            {
                this.textBoxName.Text = value == null ? string.Empty : value.Name;
                this.textBoxRegex.Text = value == null ? string.Empty : value.Value;
            }
        }
    }
}
