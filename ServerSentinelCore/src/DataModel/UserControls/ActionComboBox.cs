/*
 * Shows the configured actions in a drop-down list whose entries are drawn by the items
 * themselves. The constructor switches to owner drawing, hooks DrawActionItem to DrawItem and
 * subscribes to the AvailableActionChanged event of the ConfiguredObjects singleton. That handler
 * reloads the list from AvailableActions through the base class, and Dispose removes the
 * subscription again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.UserControls;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel.UserControls
{
    public class ActionComboBox: BaseComboBox<Cysaren.ServerSentinel.Core.Actions.Action>
    {
        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cysaren.ServerSentinel.Core.Actions.Action SelectedAction
        {
            get { return base.SelectedObject;  }
            set { base.SelectedObject = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<Cysaren.ServerSentinel.Core.Actions.Action> ActionsAvailable
        {
            get { return AvailableObjects;  }
            set { AvailableObjects = value; }
        }
        #endregion

        #region Contruction
        public ActionComboBox()
            : base()
        {
            base.DrawMode = DrawMode.OwnerDrawFixed;

            this.DrawItem += DrawActionItem;
            
            // The singleton keeps a reference to this control through this handler until Dispose
            // detaches it.
            ConfiguredObjects.Instance.AvailableActionChanged += OnAvailableActionChanged;
        }

        #endregion

        private void OnAvailableActionChanged(object pSender, EventArgs pArgs)
        {
            // Assigning the property rebuilds the items and keeps the current selection if a
            // matching action is still in the new list.
            ActionsAvailable = ConfiguredObjects.Instance.AvailableActions;
        }
        
        protected void DrawActionItem(object sender, DrawItemEventArgs pDrawItemEvent)
        {
            if (pDrawItemEvent == null)
            {
                throw new ArgumentNullException("DrawItemEventArgs can´t be null");
            }
            
            // The index can be -1 or out of range, and then nothing is drawn.
            if (pDrawItemEvent.Index <= -1 || pDrawItemEvent.Index >= base.Items.Count)
            {
                return;
            }

            // An action item with content draws itself. Otherwise an image item is tried, and any
            // other entry only gets its background painted.
            ActionComboxItem item = base.Items[pDrawItemEvent.Index] as ActionComboxItem; 
            
            if (item != null)
            {           
                Cysaren.ServerSentinel.Core.Actions.Action content = item.Item;

                if (content != null)
                {
                    item.DrawItem(this, pDrawItemEvent);

                    return;
                }                
            }

            ImageComboBoxItem imageItem = base.Items[pDrawItemEvent.Index] as ImageComboBoxItem;

            if (imageItem != null)
            {
                imageItem.DrawItem(this, pDrawItemEvent);
                
                return;
            }

            pDrawItemEvent.DrawBackground();
        }


        protected override void Dispose(bool disposing)
        {
            try
            {
                // The finally block makes the base disposal run even if detaching the handler
                // throws.
                if (ConfiguredObjects.Instance != null)
                {
                    ConfiguredObjects.Instance.AvailableActionChanged -= OnAvailableActionChanged;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
