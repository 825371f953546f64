/*
 * Shared Windows Forms helpers that ask the user to confirm deletions and open help content. The
 * three delete dialogs each show a Yes/No question box with the same confirmation caption and Yes
 * as the default button, filling a localized format string with the item's name and description.
 * Help opens either from a file name plus topic, resolved against the application folder, or from
 * one string that is split into those two parts or opened as a document; a missing file gives a
 * warning box instead.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.GUI
{
    public static class StaticUtils
    {
        /// <summary>
        /// The resource text still passes through String.Format with no arguments, so a placeholder
        /// such as {0} in it would throw a FormatException.
        /// </summary>
        public static DialogResult DialogDeleteSensorData()
        {
            return MessageBox.Show(String.Format(CultureInfo.CurrentCulture,
                                                 Resources.MessageBoxDeleteSensorData),
                                   Resources.ConfirmDeletion,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button1);
        }

        public static DialogResult DialogDeleteSensor(Sensor pSensor)
        {
            // Delegates to the generic helper, passing the sensor-specific warning text as the
            // third format argument.
            return DialogDeleteType(pSensor, Resources.MessageBoxDeleteSensor);
        }

        public static DialogResult DialogDeleteCondition(Condition pCondition)
        {
            // Conditions supply four arguments to their own resource text: name, description and
            // two empty strings, so placeholders {2} and {3} come out blank.
            return MessageBox.Show(String.Format(CultureInfo.CurrentCulture,
                                                 Resources.ConfirmationRemoveCondition,
                                                 pCondition.Name,
                                                 pCondition.Description,
                                                 string.Empty,
                                                 string.Empty),
                                   Resources.ConfirmDeletion,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Works for any IDescriptive item: placeholders {0}, {1} and {2} of the shared removal
        /// text receive the item's Name, Description and the caller's extra message.
        /// </summary>
        private static DialogResult DialogDeleteType<T>(T pType, string pAdditionalMessage) where T : DataModel.Interfaces.IDescriptive
        {
            return MessageBox.Show(String.Format(CultureInfo.CurrentCulture,
                                                 Resources.ConfirmationRemoveType,
                                                 pType.Name,
                                                 pType.Description,
                                                 pAdditionalMessage),
                                   Resources.ConfirmDeletion,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button1);
        }

        public static void ShowHelp(Control pParent, string pHelpFile, string pURL)
        {
            string helpFile = null;
            string path = RegistrySettings.ApplicationPath;
            //WatchKernel.exe is run from other folder, so folder needs to be changed
            if (path == null)
                path = @"WatchKernel";

            // With the relative fallback, the combined path resolves against the current working
            // directory; for example "guide.chm" becomes "WatchKernel\guide.chm".
            helpFile = Path.Combine(path, pHelpFile);
            if (File.Exists(helpFile))
            {
                // The topic string is passed to Help.ShowHelp as its URL argument, selecting the
                // page inside the help file.
                Help.ShowHelp(pParent, helpFile, pURL);
            }
            else
            {
                MessageBox.Show(Resources.MessageHelpNotAvailable,
                    Resources.MessageHelpFileNotFound,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        public static void ShowHelp(Control pParent, string pHelpUrl)
        {
            //pHelpUrl is either .chm::/topic or a file path
            if (pHelpUrl.Contains("::"))
            {
                // Index 0 is the file name and index 1 the topic; for example
                // "guide.chm::/intro.htm" yields "guide.chm" and "/intro.htm", which the
                // three-argument overload then resolves against the application folder. Any
                // further "::" parts are ignored.
                String[] helpUrls = pHelpUrl.Split(new string[] { "::" }, StringSplitOptions.None);
                StaticUtils.ShowHelp(pParent, helpUrls[0], helpUrls[1]);
            }
            else if (File.Exists(pHelpUrl))
            {
                // Without a separator the string is treated as a full path and opened through the
                // shell, so the program associated with its extension displays it.
                Process.Start(pHelpUrl);
            }
            else
            {
                MessageBox.Show(Resources.MessageHelpNotAvailable,
                    Resources.MessageHelpFileNotFound,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

            }
        }

    }
}
