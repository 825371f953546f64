using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.Net;

namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Combo box for the host of a server: offers the computers of the network and, with <see cref="LowerCase"/>, keeps the name in lower case.
    /// </summary>
    public class ServerComputerComboBox : NetComputerComboBox
    {
        /// <summary>
        /// Gets or sets a value indicating whether the host name is turned into lower case when the control is left.
        /// </summary>
        [DefaultValue(false)]
        public bool LowerCase { get; set; }

        protected override void OnValidating(CancelEventArgs pArgs)
        {
            if (this.LowerCase && !string.IsNullOrEmpty(this.Text))
            {
                this.Text = this.Text.ToLower(CultureInfo.InvariantCulture);
            }

            base.OnValidating(pArgs);
        }
    }
}
