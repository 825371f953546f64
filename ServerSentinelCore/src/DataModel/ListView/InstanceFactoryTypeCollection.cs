/*
 * Keeps an observable list of TypeWrapper entries that mirrors the types an InstanceFactory
 * reports for the current base-type filter, leaving out types marked hidden. The list is rebuilt
 * from scratch whenever the attached factory raises FactoryChanged or a different filter array is
 * assigned. Assigning a factory only moves the event subscription, so the list does not change
 * until that factory fires or the filter is set.
 */
using System;
using Cysaren.DataModel.Service;
using System.Collections.ObjectModel;
using Cysaren.DataModel.Attributes;

namespace Cysaren.DataModel.ListView
{
    public class InstanceFactoryTypeCollection : ObservableCollection<TypeWrapper>
    {
        #region private Attributes

        private Type[] m_InstantiableTypeFilter;
        private InstanceFactory m_InstanceFactory;
        /// <summary>
        /// Created once in the constructor and reused, so the setter detaches exactly the handler
        /// it attached earlier.
        /// </summary>
        private readonly EventHandler m_FactoryChangedHandler;

        #endregion

        #region public Properties

        public Type[] InstantiableTypeFilter
        {
            get { return m_InstantiableTypeFilter; }
            set 
            {
                // Reference comparison: a new array with the same contents still triggers a
                // rebuild.
                if (m_InstantiableTypeFilter == value)
                    return;
            
                m_InstantiableTypeFilter = value;
                OnFactoryChanged(this, new EventArgs());
            }
        }

        public InstanceFactory InstanceFactory
        {
            get { return m_InstanceFactory; }
            set
            {
                // Detaching first stops the previous factory from rebuilding this list after it is
                // replaced.
                if (m_InstanceFactory != null)
                    m_InstanceFactory.FactoryChanged -= m_FactoryChangedHandler;
                
                m_InstanceFactory = value;

                if(m_InstanceFactory != null)
                    m_InstanceFactory.FactoryChanged += m_FactoryChangedHandler;
            }
        }

        #endregion

        public InstanceFactoryTypeCollection()
	    {
		    m_FactoryChangedHandler = new EventHandler(OnFactoryChanged);
	    }

        private void OnFactoryChanged(object pSender, EventArgs pArgs)
        {
            // Clearing comes before the null check, so a rebuild without a factory leaves the list
            // empty.
            this.Clear();

            if (InstanceFactory == null)
                return;

            foreach (Type lType in InstanceFactory.GetAvailableTypesForBaseTypes( InstantiableTypeFilter ))
            {
                if (SentinelObjectAttribute.IsHidden(lType))
                   continue; 

                TypeWrapper lWrapper = new TypeWrapper();
                lWrapper.Type = lType;
                this.Add(lWrapper);
            }
        }
    }
}
