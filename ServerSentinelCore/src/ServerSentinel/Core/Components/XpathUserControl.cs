using System;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.Core.Components
{
    /// <summary>
    /// Edits one XPath expression of the XML sensor: its name and the expression.
    /// </summary>
    public class XpathUserControl : UserControl
    {
        private readonly TextBox textBoxName;

        private readonly TextBox textBoxExpression;

        private readonly ErrorProvider errorProvider;

        public XpathUserControl()
        {
            this.textBoxName = new TextBox { Dock = DockStyle.Left, Width = 120, Name = "textBoxName" };
            this.textBoxExpression = new TextBox { Dock = DockStyle.Fill, Name = "textBoxExpression" };
            this.errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
            this.textBoxName.TextChanged += (pSender, pArgs) => this.XPathNameTextChange?.Invoke(this, EventArgs.Empty);
            this.Controls.Add(this.textBoxExpression);
            this.Controls.Add(this.textBoxName);
            this.Height = this.textBoxName.PreferredHeight;
        }

        /// <summary>Raised when the name is changed.</summary>
        public event EventHandler XPathNameTextChange;

        public string XPathName
        {
            get { return this.textBoxName.Text; }
            set { this.textBoxName.Text = value; }
        }

        public string XPathExpression
        {
            get { return this.textBoxExpression.Text; }
            set { this.textBoxExpression.Text = value; }
        }

        /// <summary>
        /// Marks the name as used by another expression (or clears the mark).
        /// </summary>
        public void SetErrorDoubledXpathName(bool pDoubled)
        {
            this.errorProvider.SetError(this.textBoxName, pDoubled ? "This name is used twice." : string.Empty);
        }
    }
}
