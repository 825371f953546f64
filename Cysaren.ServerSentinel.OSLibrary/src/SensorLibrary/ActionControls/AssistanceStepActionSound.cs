/*
 * Edits the sound file of an ActionPlayWav in an assistance step. The EditObject setter copies the
 * action's SoundToPlay into the path field, ApplySettings writes the field back, and a play button
 * previews the file. The play button is enabled only while the path names an existing file, and
 * this is rechecked on every key release in the field and on each path change.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Cysaren.DataModel.SensorLibrary;
using Cysaren.Utils.Forms;
using Cysaren.ServerSentinel.OSLibrary.Actions;

namespace Cysaren.SensorLibrary.ActionControls
{
    /// <summary>
    /// <see cref="AssistanceStep"/> to edit <see cref="ActionPlayWav"/> objects.
    /// </summary>
    public partial class AssistanceStepActionSound : AssistanceStep
    {
        /// <inheritdoc/>
        public override string Title
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionSoundTitle; }
        }

        /// <inheritdoc/>
        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionSoundSubTitle; }
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public AssistanceStepActionSound()
        {
            InitializeComponent();
            // Set after InitializeComponent, which sets FileFilter to null, so the path editor
            // uses the sound-file filter from resources.
            pathEditSoundFile.FileFilter = Cysaren.ServerSentinel.OSLibrary.Properties.Resources.PathEditorFileFilterSoundFiles;
        }

        /// <inheritdoc/>
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);

            ActionPlayWav a = pEditObject as ActionPlayWav;

            if (a != null)
            {
                // A path that names no existing file, including an empty one, leaves SoundToPlay
                // unchanged rather than clearing it.
                if (File.Exists(pathEditSoundFile.Path))
                {
                    a.SoundToPlay = pathEditSoundFile.Path;
                }
            }
        }

        private void OnButtonPlayClick(object pSender, System.EventArgs pArgs)
        {
            string sFile = pathEditSoundFile.Path;
            // The ASync flag returns without waiting for playback, and the Filename flag makes
            // sFile be read as a file path.
            NativeMethods.PlaySound(sFile, IntPtr.Zero, SoundFlags.ASync | SoundFlags.Filename);
        }

        private void UpdatePlayButton()
        {
            string sFile = pathEditSoundFile.Path;
            buttonPlay.Enabled = File.Exists(sFile);
        }

        private void OnPathEditSoundFileEditFieldChanged(object pSender, KeyEventArgs pArgs)
        {
            UpdatePlayButton();
        }

        private void OnPathEditSoundFileChange(object pSender, EventArgs pArgs)
        {
            UpdatePlayButton();
        }
    }
}
