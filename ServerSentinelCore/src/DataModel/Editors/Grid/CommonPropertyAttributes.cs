/*
 * Supplies two helpers for property-grid editing: an attribute holding a file dialog's filter and
 * title plus a type whose assembly is used to translate them, and a base converter that turns a
 * string property into a closed drop-down of the options a subclass returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Cysaren.DataModel.Utils;
using System.Windows.Forms;
using System.Collections;

namespace Cysaren.DataModel.Editors.Grid
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class OpenFileDialogParamsAttribute : Attribute
    {
        private Type m_ReferencedType;
        private string m_Filter;
        private string m_Title;

        /// <summary>
        /// Caches of the translated strings, filled on first read; null means not yet translated,
        /// and the translation is then kept for later reads.
        /// </summary>
        private string m_FilterLocalized;
        private string m_TitleLocalized;

        public Type ReferencedType { get { return m_ReferencedType; } }

        public string Filter { get { return m_Filter; } }

        public string Title { get { return m_Title; } }

        public string FilterLocalized
        {
            get
            {
                if (m_FilterLocalized == null)
                {
                    // ReferencedType must be set, because its assembly is where the filter text is
                    // looked up for translation.
                    m_FilterLocalized = RemoteResourceHelper.RemoteResourceInstance.GetTypeFullnameTranslation(ReferencedType.Assembly, Filter);
                }
                return m_FilterLocalized;
            }
        }

        public string TitleLocalized
        {
            get
            {
                if (m_TitleLocalized == null)
                {
                    m_TitleLocalized = RemoteResourceHelper.RemoteResourceInstance.GetTypeFullnameTranslation(ReferencedType.Assembly, Title);
                }
                return m_TitleLocalized;
            }
        }

        /// <summary>
        /// The constructor only stores its arguments; no translation happens until FilterLocalized
        /// or TitleLocalized is first read.
        /// </summary>
        public OpenFileDialogParamsAttribute(Type ReferencedType, string Filter, string Title)
        {
            m_ReferencedType = ReferencedType;
            m_Filter = Filter;
            m_Title = Title;
        }
    }

    /// <summary>
    /// Returning true from both overrides below makes the grid offer a drop-down limited to the
    /// values in Options.
    /// </summary>
    public abstract class OptionConverter : StringConverter
    {
        public abstract ICollection Options { get; }

        /// <summary>
        /// Options is read again on each call, so a subclass may return a fresh collection each
        /// time.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext pContext)
        {
            return new StandardValuesCollection(Options);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext pContext)
        {
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext pContext)
        {
            return true;
        }
    }
}
