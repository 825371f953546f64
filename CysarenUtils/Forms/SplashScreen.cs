/*
 * Shows a borderless, top-most start-up window on a separate STA background thread that runs its
 * own message loop, so the window keeps painting while the calling thread loads. A single static
 * form reference, guarded by a lock, links the calls. Show creates the form and starts the thread.
 * StatusMessage and Close reach the form through Post, which waits until the window handle exists
 * and then hands the action to the splash thread with BeginInvoke. Close clears the reference
 * before closing, so a later Show can open a new window.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// A start-up window with the application's name and a status line, run on its own thread so it
    /// stays responsive while the application loads.
    /// </summary>
    public static class SplashScreen
    {
        /// <summary>
        /// Guards m_Form so that Show, Close and StatusMessage, called from different threads, see
        /// one consistent form reference.
        /// </summary>
        private static readonly object cLock = new object();
        private static SplashForm m_Form;
        private static string m_StatusMessage = string.Empty;

        /// <summary>
        /// The status line shown under the application's name.
        /// </summary>
        public static string StatusMessage
        {
            get { return m_StatusMessage; }
            set
            {
                // The text is stored even when no window exists, so a later Show starts with it.
                m_StatusMessage = value ?? string.Empty;
                SplashForm lForm;
                lock (cLock)
                    lForm = m_Form;
                // The delegate reads m_StatusMessage only when it runs on the splash thread, so
                // rapid successive sets end up showing the latest text.
                if (lForm != null)
                    lForm.Post(delegate { lForm.Status = m_StatusMessage; });
            }
        }

        /// <summary>
        /// Shows the splash window unless it is already shown.
        /// </summary>
        public static void Show()
        {
            lock (cLock)
            {
                if (m_Form != null)
                    return;
                // The form object is built here on the calling thread. Application.Run creates its
                // window handle later on the new thread, which is why Post waits for m_Created.
                m_Form = new SplashForm();
                m_Form.Status = m_StatusMessage;
                // A local copy is captured so the thread runs this instance even if Close clears
                // m_Form before the thread starts.
                SplashForm lForm = m_Form;
                Thread lThread = new Thread(delegate() { Application.Run(lForm); });
                // A background thread does not keep the process alive if the splash is never
                // closed. STA is the apartment that Windows Forms windows require.
                lThread.IsBackground = true;
                lThread.SetApartmentState(ApartmentState.STA);
                lThread.Start();
            }
        }

        /// <summary>
        /// Closes the splash window after <paramref name="pDelay"/> milliseconds.
        /// </summary>
        public static void Close(int pDelay)
        {
            SplashForm lForm;
            lock (cLock)
            {
                lForm = m_Form;
                // Clearing the reference under the lock makes a second Close do nothing and lets
                // the next Show build a new window.
                m_Form = null;
            }
            if (lForm != null)
                lForm.Post(delegate { lForm.CloseAfter(pDelay); });
        }

        private sealed class SplashForm : Form
        {
            private readonly Label m_LabelStatus;
            /// <summary>
            /// This event is set on the splash thread once the handle exists. BeginInvoke needs a
            /// handle, so Post blocks on it.
            /// </summary>
            private readonly ManualResetEvent m_Created = new ManualResetEvent(false);

            public SplashForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.CenterScreen;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = Color.White;
                ClientSize = new Size(400, 180);

                Label lLabelProduct = new Label();
                lLabelProduct.Text = Application.ProductName;
                lLabelProduct.Font = new Font(SystemFonts.DialogFont.FontFamily, 16, FontStyle.Bold);
                lLabelProduct.TextAlign = ContentAlignment.MiddleCenter;
                lLabelProduct.Dock = DockStyle.Fill;

                m_LabelStatus = new Label();
                m_LabelStatus.Dock = DockStyle.Bottom;
                m_LabelStatus.Height = 28;
                m_LabelStatus.TextAlign = ContentAlignment.MiddleCenter;
                m_LabelStatus.AutoEllipsis = true;

                Controls.Add(lLabelProduct);
                Controls.Add(m_LabelStatus);
            }

            public string Status
            {
                set { m_LabelStatus.Text = value; }
            }

            protected override void OnHandleCreated(EventArgs pArgs)
            {
                base.OnHandleCreated(pArgs);
                m_Created.Set();
            }

            protected override void OnPaint(PaintEventArgs pArgs)
            {
                base.OnPaint(pArgs);
                ControlPaint.DrawBorder(pArgs.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }

            /// <summary>
            /// Runs the action on the splash thread once its window exists.
            /// </summary>
            public void Post(MethodInvoker pAction)
            {
                // Waits at most 5000 ms. If the window was not created by then, or is already
                // disposed, the action is dropped.
                if (!m_Created.WaitOne(5000) || IsDisposed)
                    return;
                try
                {
                    // BeginInvoke queues the action on the splash thread and returns at once. An
                    // InvalidOperationException, raised when the handle has gone away in the
                    // meantime, is ignored.
                    BeginInvoke(pAction);
                }
                catch (InvalidOperationException)
                {
                }
            }

            public void CloseAfter(int pDelay)
            {
                if (pDelay <= 0)
                {
                    Close();
                    return;
                }
                // A Windows Forms timer ticks on the thread running this form's message loop, so
                // Close runs on the splash thread. Disposing the timer in its first tick stops any
                // further ticks. Closing the form ends Application.Run and with it the thread.
                System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer();
                lTimer.Interval = pDelay;
                lTimer.Tick += delegate
                {
                    lTimer.Dispose();
                    Close();
                };
                lTimer.Start();
            }
        }
    }
}
