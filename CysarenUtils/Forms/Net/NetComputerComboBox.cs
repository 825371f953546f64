using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysaren.Forms;

namespace Cysaren.Net
{
    /// <summary>
    /// Combo box for a host name that offers the computers of the network when it drops down; the
    /// user may type any other name.
    /// </summary>
    public class NetComputerComboBox : CysarenComboBox
    {
        static NetComputerComboBox()
        {
            // Starts the search for the network's computers, so the list is ready when it first drops down.
            RuntimeHelpers.RunClassConstructor(typeof(NetworkBrowser).TypeHandle);
        }

        protected override void OnDropDown(EventArgs pArgs)
        {
            FillComputers();
            base.OnDropDown(pArgs);
        }

        private void FillComputers()
        {
            string lText = Text;
            IList<string> lComputers = NetworkBrowser.NetworkComputers;
            if (lComputers.Count == 0)
                lComputers = new[] { Environment.MachineName };
            BeginUpdate();
            try
            {
                Items.Clear();
                foreach (string lComputer in lComputers)
                {
                    if (!string.IsNullOrEmpty(lComputer) && !Items.Contains(lComputer))
                        Items.Add(lComputer);
                }
            }
            finally
            {
                EndUpdate();
            }
            Text = lText;
        }
    }
}
