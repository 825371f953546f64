/*
 * Builds the right-click menus for sensors and actions, which share one generic base menu. The
 * base constructor adds the standard items through the virtual SetupStandardIcons, then adds a
 * separator and a placeholder item whose index it stores. Each time the menu opens, a fresh
 * "create new" submenu replaces that placeholder, and the submenu's TypeCreated is forwarded as
 * ActionCreateInstance. The click events of the items are exposed as menu events, and the Option
 * and IsActivatedChecked properties toggle the items' Enabled and Checked states.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public abstract class BaseTypeContextMenu<T> : ContextMenuStrip where T : class, IActivatable
    {
        /// <summary>
        /// Caption for the "create new" submenu that OnOpening builds; each subclass supplies its
        /// own resource string.
        /// </summary>
        protected abstract string MenuName { get; }

        #region Events

        public event EventHandler<ContextCreateNewTypeEventArgs<T>> ActionCreateInstance;
        public event EventHandler ActionEdit;
        public event EventHandler ActionCheckNow;
        /// <summary>
        /// Handlers attach straight to the item's Click, so the sender they receive is the menu
        /// item, not this menu.
        /// </summary>
        public event EventHandler ActionActivate 
        {
            add { m_ItemActivate.Click += value; }
            remove { m_ItemActivate.Click -= value; }
        }
        public event EventHandler ActionDelete
        {
            add
            {
                m_ItemDelete.Click += value;
            }
            remove
            {
                m_ItemDelete.Click -= value;
            }
        }
        public event EventHandler ShowSensorData;

        #endregion

        private readonly ToolStripItem m_ItemCheckNow;
        private readonly ToolStripMenuItem m_ItemActivate;
        private readonly ToolStripItem m_ItemDelete;
        private readonly ToolStripItem m_ItemEdit;
        /// <summary>
        /// Position of the placeholder that OnOpening swaps out. With only the base items it is 5
        /// (four items, then the separator at 4); for SensorContextMenu it is 8.
        /// </summary>
        private int m_IndexSensorInstantiateDropDown;
        /// <summary>
        /// Backing store for the overridden Font, which is kept here instead of in the base class.
        /// </summary>
        private Font m_Font;

        public override Font Font
        {
            get { return m_Font; }
            set 
            {
                // A null font falls back to the system icon-title font. The constructor relies on
                // this by assigning null.
                m_Font = value ?? SystemFonts.IconTitleFont;

                foreach (ToolStripItem item in Items)
                    item.Font = m_Font;

                // The edit item receives a new bold Font built from the chosen one, so it differs
                // from the other items.
                m_ItemEdit.Font = new Font(m_Font, FontStyle.Bold);
            }
        }

        public bool IsActivatedChecked
        {
            get { return m_ItemActivate.Checked; }
            set { m_ItemActivate.Checked = value; }
        }

        public bool OptionActivate
        {
            get { return m_ItemActivate.Enabled; }
            set { m_ItemActivate.Enabled = value; }
        }
        
        public bool OptionDelete
        {
            get { return m_ItemDelete.Enabled; }
            set { m_ItemDelete.Enabled = value; }
        }

        public bool OptionEdit
        {
            get { return m_ItemEdit.Enabled; }
            set { m_ItemEdit.Enabled = value; }
        }

        public bool OptionCheckNow
        {
            get { return m_ItemCheckNow.Enabled; }
            set { m_ItemCheckNow.Enabled = value; }
        }

        protected BaseTypeContextMenu()
        {
            RenderMode = ToolStripRenderMode.System;
            
            // Edit and CheckNow route their clicks through private handlers that raise the plain
            // events. Delete and Activate are wired on demand by the event accessors.
            m_ItemEdit = new ToolStripMenuItem(Properties.Resources.BaseTypeContextMenu_Configure);
            m_ItemEdit.Image = Properties.Resources.configure_16;
            m_ItemEdit.Click += OnActionEditClick;

            m_ItemDelete = new ToolStripMenuItem(Properties.Resources.BaseTypeContextMenu_Delete);
            m_ItemDelete.Image = Properties.Resources.objectdel_16;
            
            m_ItemCheckNow = new ToolStripMenuItem(Properties.Resources.BaseTypeContextMenu_CheckNow);
            m_ItemCheckNow.Image = Properties.Resources.start16;
            m_ItemCheckNow.Click += OnActionCheckNowClick;

            m_ItemActivate = new ToolStripMenuItem(Properties.Resources.BaseTypeContextMenu_Activated);
            m_ItemActivate.CheckOnClick = true;
            
            // This runs before the separator and placeholder are added, so every item an override
            // appends comes ahead of the placeholder index.
            SetupStandardIcons();

            Items.Add(new ToolStripSeparator());
            // Items.Add returns the index of the new item, which is remembered for OnOpening.
            m_IndexSensorInstantiateDropDown = Items.Add(new ToolStripMenuItem());
            // This comes last so the setter's loop reaches every item already added, including the
            // placeholder.
            Font = null;
        }

        public virtual void SetupStandardIcons()
        {
            Items.Add(m_ItemEdit);
            Items.Add(m_ItemDelete);
            Items.Add(m_ItemCheckNow);
            Items.Add(m_ItemActivate);
        }

        protected override void OnOpening(System.ComponentModel.CancelEventArgs pArgs)
        {
            pArgs.Cancel = false;

            // A new submenu is built on every opening, so it picks up the current Font.
            CreateNewTypeMenuStrip<T> lSubItemsMenu = new CreateNewTypeMenuStrip<T>(MenuName);
            lSubItemsMenu.Font = Font;
            lSubItemsMenu.Image = Properties.Resources.new_16;

            ToolStripItem lOldItem = Items[m_IndexSensorInstantiateDropDown];
            // The item at the stored index is removed and disposed before the new submenu is
            // inserted at the same spot. This only lines up if nothing has been inserted ahead of
            // that index since construction.
            Items.RemoveAt(m_IndexSensorInstantiateDropDown);
            lOldItem.Dispose();
            Items.Insert(m_IndexSensorInstantiateDropDown, lSubItemsMenu);
            lSubItemsMenu.TypeCreated += OnNewInstanceOfTypeCreated;

            base.OnOpening(pArgs);
        }

        /// <summary>
        /// Re-raises the submenu's creation event with this menu as the sender and the submenu's
        /// event arguments unchanged.
        /// </summary>
        protected void OnNewInstanceOfTypeCreated(object pSender, ContextCreateNewTypeEventArgs<T> pArgs)
        {
            if (ActionCreateInstance != null)
            {
                ActionCreateInstance(this, pArgs);
            }
        }

        #region Eventhandlers

        private void OnActionEditClick(object pSender, EventArgs pArgs)
        {
            if (ActionEdit != null)
            {
                ActionEdit(pSender, pArgs);
            }
        }

        private void OnActionCheckNowClick(object pSender, EventArgs pArgs)
        {
            if (ActionCheckNow != null)
            {
                ActionCheckNow(pSender, pArgs);
            }
        }

        #endregion

        /// <summary>
        /// Picks an event from two GUI settings and always returns true. With split pages on and
        /// OpenEditorOnDoubleClick off, it raises ShowSensorData. In every other combination it
        /// raises ActionEdit. Nothing happens if the chosen event has no handlers.
        /// </summary>
        public bool TriggerDefaultAction()
        {
            if (Cysaren.ServerSentinel.Core.Configuration.Settings.Gui.View.UseSplittedPages)
            {
                if (Cysaren.ServerSentinel.Core.Configuration.Settings.Gui.View.OpenEditorOnDoubleClick)
                {
                    if (ActionEdit != null)
                        ActionEdit(this, new EventArgs());
                }
                else
                {
                    if (ShowSensorData != null)
                        ShowSensorData(this, new EventArgs());
                }
            }
            else
            {
                if (ActionEdit != null)
                    ActionEdit(this, new EventArgs());
            }
            return true;
        }
    }

    public class SensorContextMenu : BaseTypeContextMenu<Cysaren.ServerSentinel.Core.Sensors.Sensor>
    {
        public event EventHandler ActionCreateRDP
        {
            add { CreateRDP.Click += value; }
            remove { CreateRDP.Click -= value; }
        }

        public event EventHandler ActionClone
        {
            add { ItemClone.Click += value; }
            remove { ItemClone.Click -= value; }
        }

        private ToolStripItem m_ItemClone;
        /// <summary>
        /// The item is created lazily on first access. SetupStandardIcons is called from the base
        /// constructor, before this class's constructor body runs, and the getter makes sure the
        /// item exists then.
        /// </summary>
        protected ToolStripItem ItemClone { get { return m_ItemClone ?? (m_ItemClone = new ToolStripMenuItem(Properties.Resources.SensorContextMenu_Clone) { Image = Properties.Resources.objectcopy_16 }); } }
        
        private ToolStripItem m_CreateRDP;
        /// <summary>
        /// Lazily created like ItemClone. It is public so callers can reach the item itself.
        /// </summary>
        public ToolStripItem CreateRDP { get { return m_CreateRDP ?? (m_CreateRDP = new ToolStripMenuItem(Properties.Resources.SensorContextMenu_RDP) { Image = Properties.Resources.modem_16}); } }

        private ToolStripItem m_CreateGroup;
        /// <summary>
        /// Added to the menu but given no event or option property here.
        /// </summary>
        public ToolStripItem CreateGroup { get { return m_CreateGroup ?? (m_CreateGroup = new ToolStripMenuItem(Properties.Resources.CreateGroup)); } }

        public bool OptionRDP
        {
            get { return CreateRDP.Enabled; }
            set { CreateRDP.Enabled = value; }
        }

        public bool OptionClone
        {
            get { return ItemClone.Enabled; }
            set { ItemClone.Enabled = value; }
        }

        public SensorContextMenu() {}

        /// <summary>
        /// The sensor menu puts Clone, RDP and Create Group after the four standard items.
        /// </summary>
        public override void SetupStandardIcons()
        {
            base.SetupStandardIcons();
            Items.Add(ItemClone);
            Items.Add(CreateRDP);
            Items.Add(CreateGroup);
        }

        protected override string MenuName { get { return Properties.Resources.SensorContextMenu_NewSensor; } }
    }

    public class ActionContextMenu : BaseTypeContextMenu<Cysaren.ServerSentinel.Core.Actions.Action>
    {
        protected override string MenuName { get { return Properties.Resources.ActionContextMenu_NewAction; } }
    }
}
