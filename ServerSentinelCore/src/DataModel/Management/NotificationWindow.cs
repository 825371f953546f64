// Written for the project (missing from the repo): the desktop window of a NotificationItem, and the places where the
// next windows show (stacked from the top left of the working area), as ConfiguredObjects shows notifications.
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using NHibernate;
using NHibernate.Proxy;

namespace Cysaren.DataModel.Management
{
    public class NotificationWindow : Form
    {
        public const int cWidth = 320;
        private const int cHeight = 100;
        private const int cShowMilliseconds = 8000;

        private readonly NotificationItem m_Item;

        public NotificationWindow(NotificationItem pItem)
        {
            m_Item = pItem;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Text = pItem.NotificationTitle;
            Size = new Size(cWidth, cHeight);
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = pItem.NotificationMessage });
        }

        public Rectangle Rectangle
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        /// <summary>Loaded: does what the item does (speaks, plays its sound), then shows the window on the calling thread
        /// until it is closed or its time is up.</summary>
        public void ChangeState(State pState)
        {
            if (pState != State.Loaded)
                return;
            using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                // The item was read in the model's session, closed by now: what it refers to loads in this one.
                foreach (PropertyInfo lProperty in m_Item.GetType().GetProperties())
                    if (lProperty.GetValue(m_Item, null) is INHibernateProxy lProxy)
                        lSession.Lock(lProxy, LockMode.None);
                m_Item.Notify();
            }
            // The timer ticks until the window has closed: while a modal dialog disables it, Mono ignores the close.
            Timer lTimer = new Timer { Interval = cShowMilliseconds };
            lTimer.Tick += (pSender, pArgs) => Close();
            lTimer.Start();
            Application.Run(this);
            lTimer.Dispose();
        }
    }

    public sealed class NotificationTopLeft
    {
        public static readonly NotificationTopLeft Instance = new NotificationTopLeft();

        private readonly object m_Lock = new object();
        private int m_NextTop;

        public Rectangle GetNextNotificationRectangle(int pHeight)
        {
            Rectangle lArea = Screen.PrimaryScreen.WorkingArea;
            lock (m_Lock)
            {
                if (m_NextTop + pHeight > lArea.Height)
                    m_NextTop = 0;
                Rectangle lResult = new Rectangle(lArea.Left, lArea.Top + m_NextTop, NotificationWindow.cWidth, pHeight);
                m_NextTop += pHeight;
                return lResult;
            }
        }
    }
}
