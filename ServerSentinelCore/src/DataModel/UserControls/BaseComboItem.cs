/*
 * Wraps one non-null content object for a combo box list and supplies its display text.
 */
using System;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.UserControls
{
    public class BaseComboItem<CONTENT>
        where CONTENT: class, IDescriptive
    {
        private readonly CONTENT m_Content;
        
        public BaseComboItem(CONTENT pContent)
        {
            if (pContent == null)
            {
                throw new ArgumentNullException("pContent");
            } 
            
            m_Content = pContent;
        }

        public CONTENT Item
        {
            get { return m_Content; }
        }

        public override string ToString()
        {
            string content;

            // The list shows ToString, so an object with a null or empty Name appears with the
            // resource text BaseComboItemWithoutName instead.
            if (! string.IsNullOrEmpty(content = m_Content.Name))
            {
                return content;                
            }

            return Resources.BaseComboItemWithoutName;
        }
    }
}
