using System;

namespace Cysaren.Forms.Wizard
{
    /// <summary>
    /// Arguments of a page that the wizard is about to leave: <see cref="Page"/> is the page the wizard
    /// goes to; a handler may set another one, or the leaving page itself to stay.
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage pPage)
        {
            Page = pPage;
        }

        public WizardPage Page { get; set; }
    }

    public delegate void PageEventHandler(object pSender, PageEventArgs pArgs);
}
