using System;
using System.Collections.Generic;
using Cysaren.Forms;

namespace Cysaren.Net
{
    /// <summary>
    /// Combo box for a host name that offers the computers of the network when it drops down; the
    /// user may type any other name.
    /// </summary>
    public class NetComputerComboBox : CysarenComboBox
    {
        protected override void OnDropDown(EventArgs pArgs)
        {
            FillComputers();
            base.OnDropDown(pArgs);
        }

        private void FillComputers()
        {
            string lText = Text;
            List<string> lComputers = new List<string>();
            lComputers.Add(Environment.MachineName);
            lComputers.Add("localhost");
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
