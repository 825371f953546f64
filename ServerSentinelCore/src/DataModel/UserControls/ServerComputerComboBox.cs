using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.Net;

namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Combo box for the host of a server: offers the computers of the network and, with <see cref="LowerCase"/>, keeps the name in lower case.
    /// </summary>
    public class ServerComputerComboBox : NetComputerComboBox, ISupportInitialize
    {
        /// <summary>The local computer is the first entry (the editors select it for an empty host).</summary>
        public ServerComputerComboBox()
        {
            Items.Add(LocalHostItem);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host name is turned into lower case when the control is left.
        /// </summary>
        [DefaultValue(false)]
        public bool LowerCase { get; set; }

        /// <summary>
        /// Lets the user type and completes the text from the items, without opening the list.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSuggestWithoutList
        {
            get { return AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.Append; }
            set
            {
                AutoCompleteMode = value ? System.Windows.Forms.AutoCompleteMode.Append : System.Windows.Forms.AutoCompleteMode.None;
                AutoCompleteSource = value ? System.Windows.Forms.AutoCompleteSource.ListItems : System.Windows.Forms.AutoCompleteSource.None;
            }
        }

        /// <summary>
        /// Gets the entry of the local computer.
        /// </summary>
        [Browsable(false)]
        public ComputerItem LocalHostItem
        {
            get { return new ComputerItem(Environment.MachineName); }
        }

        /// <summary>
        /// A computer the combo box offers.
        /// </summary>
        public class ComputerItem
        {
            public ComputerItem(string pPC)
            {
                PC = pPC;
            }

            public string PC { get; private set; }

            public override string ToString()
            {
                return PC;
            }
        }

        /// <summary>The designer brackets the initialization; the combo box has nothing to defer.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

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
