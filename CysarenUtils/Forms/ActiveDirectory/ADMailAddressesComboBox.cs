using System;
using Cysaren.Forms;

namespace Cysaren.ActiveDirectory
{
    /// <summary>
    /// Combo box for mail addresses that offers the addresses of the current user from the directory
    /// when it drops down; the user may type any other address.
    /// </summary>
    public class ADMailAddressesComboBox : CysarenComboBox
    {
        private bool m_Filled;

        protected override void OnDropDown(EventArgs pArgs)
        {
            if (!m_Filled)
            {
                m_Filled = true;
                FillAddresses();
            }
            base.OnDropDown(pArgs);
        }

        private void FillAddresses()
        {
            string lText = Text;
            try
            {
                foreach (string lAddress in ADUtils.GetMailAddressesOfUser(Environment.UserName))
                {
                    if (!Items.Contains(lAddress))
                        Items.Add(lAddress);
                }
            }
            catch (SystemException)
            {
                // no directory: the user types the address
            }
            Text = lText;
        }
    }
}
