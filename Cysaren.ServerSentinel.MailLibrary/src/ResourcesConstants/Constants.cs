/*
 * Names the IMAP editor gives its controls and looks up in EditSensorImap.resx, the font of its
 * panel caption, and the folder its list falls back to when the host changes.
 */
namespace Cysaren.ServerSentinel.MailLibrary.ResourcesConstants
{
    /// <summary>
    /// These control names must match the Name values and resource keys used by the editor's
    /// designer code. ResourceManager.GetString returns null for a key that matches nothing.
    /// </summary>
    internal static class Constants
    {
        public const string ComboBox = "comboBoxRemoteHost";
        public const string ComboBoxToolTip = "comboBoxRemoteHost.ToolTip";
        public const string TextBox = "textBoxUsername";
        public const string TextBoxToolTip = "textBoxUsername.ToolTip";
        public const string RemotePort = "numericUpDownRemotePort";
        public const string RemotePortToolTip = "numericUpDownRemotePort.ToolTip";
        public const string ImapFolder = "comboBoxImapFolder";
        public const string ImapFolderToolTip = "comboBoxImapFolder.ToolTip";
        public const string ComboBoxSsl = "comboBoxSslConnectionType";
        public const string ComboBoxSslToolTip = "comboBoxSslConnectionType.ToolTip";
        public const string Password = "textBoxPassword";
        public const string PasswordToolTip = "textBoxPassword.ToolTip";
        public const string ImapOptions = "extendedPanelImapOptions";
        public const string Label = "labelRemotePort";
        public const string Label2 = "labelEncryption";
        public const string Label3 = "labelRemoteHost";
        public const string Label4 = "labelUsername";
        /// <summary>
        /// label1 must stay equal to the control's Name; renaming only one of them breaks the
        /// lookup.
        /// </summary>
        public const string Label5 = "label1";
        public const string Label6 = "labelPassword";
        /// <summary>
        /// In designer resources, "$this" is the key for properties of the form or user control
        /// itself, not of a child control.
        /// </summary>
        public const string EditSensorImap = "$this";
        public const string FontRegular = "Microsoft Sans Serif";
        /// <summary>
        /// INBOX is the mailbox name that IMAP reserves for each user's primary mailbox, and IMAP
        /// matches it without regard to case.
        /// </summary>
        public const string Pop3Spool = "INBOX";
    }
}
