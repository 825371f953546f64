/*
 * Defines an action that writes the Message text to a file, either replacing the file's contents
 * or appending to it. Execute runs the base step first and then WriteToFile. It turns access, I/O
 * and security exceptions into a failed ActionResult that carries the exception message. The file
 * path is limited to 1024 characters, both through the mapped column length and through the setter
 * check. ShowAssistant opens a modal assistant form for this action.
 */
using System;
using System.Globalization;
using System.Security;
using System.IO;
using System.Windows.Forms;

using NHibernate.Mapping.Attributes;

using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// action that will append a message to a log-file
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(ActionNotification))]
    [SentinelObject(HelpUrl = "Actions_WriteToFile.html")]
    [Key(Column = "Action_Id")]    
    public class ActionWriteToFile : ActionNotification, IProvideAssistance
    {
        #region constants

        /// <summary>
        /// maximum length for a file path
        /// </summary>
        private const int cPathLength = 1024;

        /// <summary>
        /// name of the property for the file path
        /// </summary>
        private const string cFilePathDisplayname = "ActionWriteToFile_FilePath";

        /// <summary>
        /// name of the property for overwrite to file
        /// </summary>
        private const string cOverwriteFileDisplayname = "ActionWriteToFile_OverwriteFile";

        #endregion

        #region private members

        /// <summary>
        /// backing field for the file path
        /// </summary>
        private string m_FilePath;

        /// <summary>
        /// backing field for overwrite the file
        /// </summary>
        private bool m_OverwriteFile = true;

        #endregion

        #region properties

        /// <summary>
        /// path to log-file
        /// </summary>
        [Property(Length = cPathLength)]
        [LocalizedDescription(typeof(ActionWriteToFile), "ActionWriteToFile_FilePath_Description")]
        [LocalizedDisplayName(typeof(ActionWriteToFile), "ActionWriteToFile_FilePath")]
        public virtual string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                // A null path passes this check; a 1025-character path throws, while one of
                // exactly 1024 characters is accepted.
                if (value != null && value.Length > cPathLength)
                {
                    // The localized error message gets the limit filled in, so it reports 1024.
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ActionWriteToFile_FilePathTooLongError, cPathLength), "value");
                }
                m_FilePath = value; 
            }
        }

        /// <summary>
        /// True to overwrite the file with each execution
        /// </summary>
        [Property]
        [LocalizedDescription(typeof(ActionWriteToFile), "ActionWriteToFile_OverwriteFile_Description")]
        [LocalizedDisplayName(typeof(ActionWriteToFile), "ActionWriteToFile_OverwriteFile")]
        public virtual bool OverwriteFile
        {
            get { return m_OverwriteFile; }
            set { m_OverwriteFile = value; }
        }

        #endregion

        #region overrides

        public override ActionResult Execute(Sensor pSensor, Condition pCondition)
        {
            ActionResult result;
            // This call sits outside the try block, so any exception it throws reaches the caller
            // instead of becoming a failed result.
            base.Execute(pSensor, pCondition);
            try
            {
                // A null or empty FilePath makes the File methods throw an
                // ArgumentException-family error, which none of the catch clauses below handle.
                WriteToFile();
                result = ActionResult.Successful();
            }
            catch (UnauthorizedAccessException exception)
            {
                // Raised when the path is read-only, a directory, or denied to the current
                // account.
                result = ActionResult.Failed(exception.Message);
            }
            catch (IOException exception)
            {
                // Covers missing directories, locked files and similar I/O failures; the message
                // text becomes the failure reason.
                result = ActionResult.Failed(exception.Message);
            }
            catch (SecurityException exception)
            {
                result = ActionResult.Failed(exception.Message);
            }
            return result;
        }

        #endregion

        #region methods

        /// <summary>
        /// Write text to file
        /// </summary>
        private void WriteToFile()
        {
            // Overwriting creates the file or truncates it, so the file holds only the latest
            // message.
            if (m_OverwriteFile)
            {
                File.WriteAllText(FilePath, Message);
            }
            else
            {
                // Appending creates the file if it is missing and adds no line break, so
                // successive messages run together unless Message ends with one.
                File.AppendAllText(FilePath, Message);
            }
        }

        #endregion

        #region interface members

        #region IProvideAssistance Members

        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The using block disposes the form once the modal dialog closes.
            using (actioncontrols.WriteToFile.AssistanceFormActionWriteToFile assistancefomNewSensorName = new actioncontrols.WriteToFile.AssistanceFormActionWriteToFile())
            {
                // This action is passed to the form's ShowDialog overload, and the DialogResult of
                // that overload is returned.
                return assistancefomNewSensorName.ShowDialog(pOwner, this);
            }
        }

        #endregion

        #endregion
    }
}
