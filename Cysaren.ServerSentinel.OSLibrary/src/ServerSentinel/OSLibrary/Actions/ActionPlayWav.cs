/*
 * Action that plays a sound stored with it. Setting SoundToPlay reads up to 1 MiB of the file into
 * Sound, which NHibernate keeps as a binary blob, and the NotificationItemPlaySound the action
 * hands out plays those bytes. Test plays at once through that item, Execute defers to the base
 * action, and ShowAssistant opens the sound wizard. SetupInitialValues points SoundToPlay at a
 * file under the system folder when that file exists.
 */
using System;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.SensorLibrary;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.SensorLibrary.ActionControls;
using Cysaren.Utils;
using log4net;
using NHibernate.Mapping.Attributes;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.Editors.Grid;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;
namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    /// <summary>
    /// Joined subclass: its columns sit in their own table, keyed by Action_Id.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_PlaySound.html")]
    public class ActionPlayWav : Action, IProvideInitialSetup, IProvideAssistance, IImplementNotification
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ActionPlayWav));

        private const string cPropertySoundAssigned = "SoundAssigned";
        private const string cPropertySoundToPlay = "SoundToPlay";
        private byte[] m_Sound;
        private string m_SoundToPlay;

        public override string ExecuteDescription
        {
            get { return Properties.Resources.ActionPlaySound_ExecuteDescription.FormatString(m_SoundToPlay); }
        }

        /// <summary>
        /// The length is 1048576 bytes, the same 1 MiB cap the SoundToPlay setter reads.
        /// </summary>
        [Property(Type = "BinaryBlob", Length = 1048576)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual byte[] Sound
        {
            get { return m_Sound; }
            set { m_Sound = value; }
        }

        [Browsable(false)]
        [LocalizedDescription(typeof(ActionPlayWav), cPropertySoundAssigned + "_Description")]
        [LocalizedDisplayName(typeof(ActionPlayWav), cPropertySoundAssigned)]
        public virtual bool SoundAssigned
        {
            // True even for an empty file, which yields a zero-length array.
            get { return m_Sound != null; }
        }

        [OpenFileDialogParams(typeof(ActionPlayWav), "PathEditorFileFilterSoundFiles", "PathEditorTitleSoundFiles")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [LocalizedDescription(typeof(ActionPlayWav), cPropertySoundToPlay + "_Description")]
        [LocalizedDisplayName(typeof(ActionPlayWav), cPropertySoundToPlay)]
        public virtual string SoundToPlay
        {
            get { return m_SoundToPlay; }
            set
            {
                // The path is kept first; a failed read below resets it to an empty string before
                // rethrowing.
                m_SoundToPlay = value;

                // A null or missing path clears Sound, so SoundAssigned turns false.
                if (value != null && File.Exists(value))
                {
                    try
                    {
                        long lLength;

                        using (FileStream lFileStream = File.Open(value, FileMode.Open, FileAccess.Read,
                                                                  FileShare.Read))
                        {
                            lLength = lFileStream.Seek(0L, SeekOrigin.End);
                            // The end position is the length; a length beyond int.MaxValue ends
                            // the setter without reading.
                            if (lLength > int.MaxValue)
                                return;
                            int lAmount = (int)lLength;
                            lFileStream.Seek(0, SeekOrigin.Begin);
                            // Example: a 3,145,728-byte file gives lAmount 1,048,576, keeping only
                            // its first MiB.
                            if (lAmount > (1024 * 1024))
                                lAmount = 1024 * 1024;
                            m_Sound = new Byte[lAmount];
                            int lOffset = 0;
                            int lRead;
                            // Read may return fewer bytes than asked. Once lOffset reaches lAmount
                            // the count is 0, Read returns 0 and the loop stops, just as at end of
                            // file.
                            do
                            {
                                lRead = lFileStream.Read(m_Sound, lOffset, lAmount - lOffset);
                                lOffset += lRead;
                            } while (lRead > 0);
                        }
                    }
                    catch (Exception)
                    {
                        m_SoundToPlay = string.Empty;

                        throw;
                    }
                }
                else
                    m_Sound = null;
            }
        }

        #region IProvideInitialSetup Members

        public virtual void SetupInitialValues()
        {
            // Absolute path: the system folder joined with a file name taken from resources.
            string lPath = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), Properties.Resources.ActionWriteEventLog_InitialValue_Record));

            if (File.Exists(lPath))
            {
                // Only access denial is logged and swallowed; other errors from the setter reach
                // the caller.
                try
                {
                    SoundToPlay = lPath;
                }
                catch (UnauthorizedAccessException lException)
                {
                    logger.DebugFormat(Properties.Resources.ActionWriteEventLog_StartSetup_NoAccessLogFile, lException.Message);
                }
            }
        }

        #endregion

        public override ActionResult Test(Cysaren.ServerSentinel.Core.Sensors.Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition, out bool pHandleNotificationItem)
        {
            // Plays at once through a fresh item, sets pHandleNotificationItem to false and
            // reports success whatever Notify did.
            NotificationItem.Notify();
            pHandleNotificationItem = false;

            return ActionResult.Successful();
        }

        public override ActionResult Execute(Cysaren.ServerSentinel.Core.Sensors.Sensor pSensor, Cysaren.DataModel.Conditions.Condition pCondition)
        {
            return base.Execute(pSensor, pCondition);
        }

        public override NotificationItem NotificationItem
        {
            // Each read creates a new item bound to this action, so two reads never share an
            // instance.
            get { return new NotificationItemPlaySound(this); }
        }

        #region IProvideAssistance Members

        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The form is disposed once the dialog closes, and its result is passed back.
            using (AssistanceFormActionSound lForm = new AssistanceFormActionSound())
            {
                return lForm.ShowDialog(pOwner, this);
            }
        }

        #endregion
    }
}
