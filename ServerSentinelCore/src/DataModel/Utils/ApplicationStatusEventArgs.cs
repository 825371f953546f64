/*
 * Carries one application status update: a message, or a cursor, plus gauge and message-box
 * display settings. A receiver can read the message or the cursor, but never both from one
 * instance, because each constructor sets only one of them. The gauge and message-box values are
 * settable after construction. Only the message-and-gauge constructor marks the gauge visibility
 * as a change to apply.
 */
using System;
using System.Windows.Forms;

namespace Cysaren.DataModel.Utils
{
    public class ApplicationStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the message constructors; it stays null when the instance was built from a
        /// cursor.
        /// </summary>
        private readonly string m_Message;
        private readonly Cursor m_Cursor;
        /// <summary>
        /// Defaults to false, so m_GaugeVisible carries no request unless this flag is set.
        /// </summary>
        private bool m_GaugeChangeVisibility;
        private bool m_GaugeVisible;
        private bool m_ShowMessageInMessageBox;
        private string m_MessageBoxCaption;

        #region Properties

        public string Message
        {
            get { return m_Message; }
        }

        public Cursor Cursor
        {
            get { return m_Cursor; }
        }

        public bool GaugeApplyVisibilityChange
        {
            get { return m_GaugeChangeVisibility; }
            set { m_GaugeChangeVisibility = value; }
        }

        public bool GaugeVisible
        {
            get { return m_GaugeVisible; }
            set { m_GaugeVisible = value; }
        }

        public bool ShowMessageInMessageBox
        {
            get { return m_ShowMessageInMessageBox; }
            set { m_ShowMessageInMessageBox = value; }
        }

        public string MessageBoxCaption
        {
            get { return m_MessageBoxCaption; }
            set { m_MessageBoxCaption = value; }
        }

        #endregion

        #region Constructors

        public ApplicationStatusEventArgs(string pMessage)
        {
            m_Message = pMessage;
        }

        public ApplicationStatusEventArgs(string pMessage, bool pGaugeVisible)
        {
            m_Message = pMessage;
            m_GaugeVisible = pGaugeVisible;
            // Setting the flag alongside the value lets an explicit request to hide the gauge
            // (false) differ from no gauge request at all.
            m_GaugeChangeVisibility = true;
        }

        /// <summary>
        /// Message stays null here, so receivers of cursor-only updates get no text.
        /// </summary>
        public ApplicationStatusEventArgs(Cursor pCursor)
        {
            m_Cursor = pCursor;
        }

        #endregion
    }
}
