/*
 * Base drop-down list that shows identifiable, described objects, one BaseComboItem per object,
 * and selects by object rather than by index. Assigning AvailableObjects hands the list and a
 * change handler to CollectionEvent.Registration and rebuilds the items.
 * OnObservedCollectionChanged and every opening of the drop-down rebuild them again. Each rebuild
 * in UpdateItems clears the items and re-adds those that ItemIsExcludedFromList accepts. It then
 * restores the previous selection through SelectedObject, with m_SuppressSelectedIndexChanged set
 * so that SelectedIndexChanged is not raised for that change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Forms;

namespace Cysaren.DataModel.UserControls
{
    public class BaseComboBox<CONTENT>: CysarenComboBox, ISupportInitialize 
        where CONTENT : class, IDescriptive, IIdentifiable
    {
        #region Member

        /// <summary>
        /// While true, OnSelectedIndexChanged swallows the event. It is set around refreshes and
        /// selection changes made by matching, and reset to false afterwards.
        /// </summary>
        private bool m_SuppressSelectedIndexChanged = false;
        private IList<CONTENT> m_AvailableObjects = null;

        /// <summary>
        /// Created once in the constructor, so every call to CollectionEvent.Registration receives
        /// the same delegate instance.
        /// </summary>
        private readonly NotifyCollectionChangedEventHandler m_CollectionChangedHandler = null;
        #endregion

        #region Properties

        protected virtual int PrependDelta
        {
            get { return 0;  } 
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected IList<CONTENT> AvailableObjects
        {
            get { return m_AvailableObjects; }
            set
            {
                // Registration runs only when a different list is assigned, but the items are
                // rebuilt on every assignment, including the same list again. A null list leaves
                // the current items in place because RefreshContent returns early.
                if (m_AvailableObjects != value)
                {
                    m_AvailableObjects = CollectionEvent.Registration(m_AvailableObjects, value, m_CollectionChangedHandler);
                }
                
                m_SuppressSelectedIndexChanged = true;
                RefreshContent();
                m_SuppressSelectedIndexChanged = false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual CONTENT SelectedObject
        {
            get
            {
                // Returns null when nothing is selected or when the selected entry is not a
                // BaseComboItem of this content type.
                BaseComboItem<CONTENT> bi = base.SelectedItem as BaseComboItem<CONTENT>;

                if (bi == null)
                {
                    return null;
                }
                
                return bi.Item;
            }
            set
            {
                if (AvailableObjects != null && value != null)
                {
                    for (int i = 0; i < base.Items.Count; i++)
                    {
                        BaseComboItem<CONTENT> item = base.Items[i] as BaseComboItem<CONTENT>;

                        if (item != null)
                        {
                            if (ItemIsExcludedFromList(item.Item))
                            {
                                continue;
                            }

                            // An object with an Id other than -1 matches on Id alone; for example,
                            // value Id 7 selects the first non-excluded item with Id 7. With Id -1
                            // the item must also have Id -1 and an equal Name and Description.
                            if (value.Id != -1)
                            {
                                CONTENT itemById = item.Item;

                                if (itemById.Id != value.Id)
                                {
                                    continue;
                                }

                                m_SuppressSelectedIndexChanged = true;
                                this.SelectedIndex = i;
                                m_SuppressSelectedIndexChanged = false;

                                return;
                            }

                            CONTENT itemContent = item.Item;

                            if (itemContent.Id != value.Id)
                            {
                                continue;
                            }

                            CONTENT itemName = item.Item;

                            if (!itemName.Name.Equals(value.Name))
                            {
                                continue;
                            }

                            CONTENT itemDesc = item.Item;

                            if (!itemDesc.Description.Equals(value.Description))
                            {
                                continue;
                            }

                            m_SuppressSelectedIndexChanged = true;
                            this.SelectedIndex = i;
                            m_SuppressSelectedIndexChanged = false;

                            return;
                        }                        
                    }
                }
                
                // Also reached when no list is set, when value is null or when no item matched, so
                // an unknown object clears the selection.
                base.SelectedItem = null;
            }
        }
        #endregion

        #region Construction

        public BaseComboBox()
            : base()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;

            m_CollectionChangedHandler = OnObservedCollectionChanged;
        }
        #endregion

        /// <summary>
        /// Hook for derived classes. Items it rejects are left out when adding or inserting and are
        /// skipped when a selection is matched.
        /// </summary>
        protected virtual bool ItemIsExcludedFromList(CONTENT pItem)
        {
            return false;
        }

        #region Handler

        private void OnObservedCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            RefreshContent();
        }

        #endregion

        private void RefreshContent()
        {
            if (m_AvailableObjects == null)
            {
                return;    
            }
            
            // Layout is suspended while the items are cleared and refilled, and resumed afterwards
            // with an immediate layout pass.
            base.SuspendLayout();

            UpdateItems();

            base.ResumeLayout(true);
        }
        
        protected override void OnDropDown(EventArgs pArgs)
        {
            // The items are rebuilt on each opening, so the list reflects the current
            // AvailableObjects even without a change notification.
            UpdateItems();

            if (base.DropDownWidthAutoAdjust)
            {
                int oldDropDownWidth = base.DropDownWidth;

                Graphics g = base.CreateGraphics();

                Font font = this.Font;

                int vertScrollBarWidth =
                        (base.Items.Count > base.MaxDropDownItems)
                        ? SystemInformation.VerticalScrollBarWidth : 0;

                foreach (Object item in base.Items)
                {
                    string itemString = item as string;

                    if (itemString == null)
                    {
                        BaseComboItem<CONTENT> bci = item as BaseComboItem<CONTENT>;

                        if (bci != null)
                        {
                            itemString = bci.ToString();
                        }                        
                    }                    

                    if (itemString != null)
                    {
                        SizeF itemSize = g.MeasureString(itemString, font);

                        // The width only grows. For example, at a current width of 120, an item
                        // measuring 150.6 with a 17-pixel scroll bar gives 150 + 17 = 167.
                        // Narrower items keep the current width.
                        int newItemDropDownWidth = (int)(itemSize.Width) + vertScrollBarWidth;

                        if (oldDropDownWidth < newItemDropDownWidth)
                        {
                            oldDropDownWidth = newItemDropDownWidth;
                        }
                    }
                }

                g.Dispose();

                base.DropDownWidth = oldDropDownWidth;
            }

            // The base handler runs last, so DropDown subscribers see the rebuilt items and the
            // adjusted width.
            base.OnDropDown(pArgs);
        }

        protected override void OnSelectedIndexChanged(EventArgs pArgs)
        {
            if (! m_SuppressSelectedIndexChanged)
            {
                base.OnSelectedIndexChanged(pArgs);
            }
        }

        /// <summary>
        ///  Löscht die aktuellen Einträge und fügt alle Elemente aus AvailableObjects ein.
        /// </summary>
        public virtual void UpdateItems()
        {
            // The selection is captured before clearing, since SelectedObject reads it from the
            // current items.
            CONTENT previousObject = SelectedObject;

            base.Items.Clear();

            AddAllItems();

            if (base.Items.Count <= 0)
            {
                return;
            }

            m_SuppressSelectedIndexChanged = true;
            // Re-selects the same object by Id, or by Name and Description when its Id is -1. If
            // the object is gone or was null, the selection is cleared.
            SelectedObject = previousObject;
            m_SuppressSelectedIndexChanged = false;
        }

        protected virtual void AddAllItems()
        {
            if (m_AvailableObjects == null)
            {
                return;
            }

            foreach (CONTENT sensor in m_AvailableObjects)
            {                
                if (ItemIsExcludedFromList(sensor))
                {
                    continue;
                }
                
                base.Items.Add(new BaseComboItem<CONTENT>(sensor));
            }
        }

        /// <summary>
        /// Items go to consecutive positions from pIndex in list order. An excluded element does
        /// not advance the position, and an element that is not CONTENT makes the foreach cast
        /// throw.
        /// </summary>
        protected void InsertItems(int pIndex, IList pList)
        {
            foreach (CONTENT item in pList)
            {                
                if (ItemIsExcludedFromList(item))
                {
                    continue;
                }
                
                base.Items.Insert(pIndex++, new BaseComboItem<CONTENT>(item));
            }
        }

        #region ISupportInitialize

        /// <summary>
        /// Set between BeginInit and EndInit. Derived classes read it through Initializing.
        /// </summary>
        private bool m_Initializing = false;

        protected bool Initializing
        {
            get { return m_Initializing; }
        }

        public void BeginInit()
        {
            m_Initializing = true;
        }

        public void EndInit()
        {
            m_Initializing = false;
        }


        #endregion
    }
}
