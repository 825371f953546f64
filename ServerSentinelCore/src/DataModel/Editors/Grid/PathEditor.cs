/*
 * Lets a property grid user pick an existing file path through a modal open-file dialog.
 * GetEditStyle copies any OpenFileDialogParamsAttribute found on the edited property into the
 * shared settings field, and EditValue then takes the dialog's filter and title from that field.
 * The attribute therefore only applies if GetEditStyle runs before EditValue; until then, the
 * all-files filter and title keys are used.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Cysaren.DataModel.Utils;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.Editors.Grid;

namespace Cysaren.DataModel.Editors.Grid
{
    public class PathEditor : UITypeEditor
    {
        /// <summary>
        /// Holds the all-files defaults until a property's attribute replaces them, and keeps the
        /// last attribute seen for later edits.
        /// </summary>
        private OpenFileDialogParamsAttribute m_Settings = new OpenFileDialogParamsAttribute(typeof(OpenFileDialogParamsAttribute), "PathEditorFileFilterAllFiles", "PathEditorTitleAllFiles");

        public const string cFileFilterAllFiles = "PathEditorFileFilterAllFiles";
        public const string cFileFilterExecutables = "PathEditorFileFilterExecutables";
        public const string cFileFilterSoundFiles = "PathEditorFileFilterSoundFiles";

        public const string cTitleSoundFiles = "PathEditorTitleSoundFiles";
        public const string cTitleAllFiles = "PathEditorTitleAllFiles";
        public const string cTitleExecutables = "PathEditorTitleExecutables";

        public OpenFileDialogParamsAttribute Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
        {
            if (pContext == null || pContext.Instance == null)
            {
                return base.GetEditStyle(pContext);
            }

            // If the property has no such attribute, the lookup gives null and the previous
            // settings stay in place.
            OpenFileDialogParamsAttribute settings = (OpenFileDialogParamsAttribute)pContext.PropertyDescriptor.Attributes[typeof(OpenFileDialogParamsAttribute)];
            if (settings != null)
            {
                m_Settings = settings;
            }
            return UITypeEditorEditStyle.Modal;
        }
        
        public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
        {
            if (pContext == null || pContext.Instance == null || pProvider == null)
            {
                return pValue;
            }

            string fileName;
            using(OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = m_Settings.FilterLocalized;
                dialog.CheckFileExists = true;
                dialog.Title = m_Settings.TitleLocalized;
                // Only a path to an existing file is preselected, and a null value counts as
                // missing, so the dialog then starts with no file name.
                if (File.Exists((string)pValue))
                {
                    fileName = (string)pValue;
                }
                else
                {
                    fileName = null;
                }
                dialog.FileName = fileName;
                // Cancelling the dialog leaves the property's original value unchanged.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return pValue;
                }
                fileName = dialog.FileName;
            }

            // Because CheckFileExists is set, the returned path names a file that existed when the
            // dialog closed.
            return fileName;
        }
    }
}
