/*
 * Shows a borderless, topmost splash window with a status label and a progress bar while the
 * application starts, and lets other threads report progress into it. The static
 * BrandingSplashScreen facade holds one cached BrandingSplashForm and forwards every call to it.
 * Show runs that form's message loop on a new thread unless the no-splash start parameter is
 * present. The form's setters marshal onto the form's thread with Invoke once its handle exists.
 * Closing happens either at once or through DestructionTimer, whose tick goes back through the
 * facade so the cached form is dropped and a new one is built on next access.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Cysaren.Forms;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    /// <summary>
    /// This class is needed for the splashscreen
    /// </summary>
    public class BrandingSplashForm : Form
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class bb { }

        /// <summary>
        /// The getters for ProgressBarValue, ProgressBarSteps and ProgressBarVisibility return
        /// these fields instead of reading the bar, so reading them needs no Invoke.
        /// </summary>
        private int m_ProgressBarValue;
        private int m_ProgressBarSteps;
        private bool m_ProgressBarVisibility;

        /// <summary>
        /// Used only for delayed closing; CloseSplash sets its interval and starts it.
        /// </summary>
        private System.Windows.Forms.Timer DestructionTimer;
        private ColoredProgressBar progressBarState;
        private System.Windows.Forms.Label LabelInformation;
        private System.ComponentModel.IContainer components;

        public string Information
        {
            get
            {
                return LabelInformation.Text;
            }
            set
            {
                // Invoke is used only when the caller is off the form's thread and the handle
                // exists; before the handle exists the label is set directly. Update paints the
                // new text synchronously instead of waiting for a queued paint message.
                if (this.InvokeRequired && IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(delegate { LabelInformation.Text = value; this.Update(); }));
                }
                else
                {
                    LabelInformation.Text = value;
                    this.Update();
                }
            }
        }

        public int ProgressBarValue
        {
            get { return m_ProgressBarValue; }
            set
            {
                // Any value set also shows the bar if it was hidden, so callers need not set
                // ProgressBarVisibility first.
                if (this.InvokeRequired && IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(delegate
                        { 
                            m_ProgressBarValue = value; 
                            progressBarState.Value = m_ProgressBarValue; 

                            if (!ProgressBarVisibility)
                            {
                                ProgressBarVisibility = true;
                            }
                            this.Update();
                        }));
                }
                else
                {
                    m_ProgressBarValue = value;
                    progressBarState.Value = m_ProgressBarValue;

                    if (!ProgressBarVisibility)
                    {
                        ProgressBarVisibility = true;
                    }
                    this.Update();
                }
            }
        }

        public int ProgressBarMaxValue
        {
            get { return progressBarState.Maximum; }
            set
            {
                // Unlike the other setters this one does not call Update, so the new maximum shows
                // on the next repaint.
                if (this.InvokeRequired && IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        progressBarState.Maximum = value;
                    }));
                }
                else
                {
                    progressBarState.Maximum = value;
                }
            }
        }

        public int ProgressBarSteps
        {
            get { return m_ProgressBarSteps; }
            set
            {
                // Setting the step size also resets the bar's Value to 0, so the stepping restarts
                // from empty, and makes the bar visible.
                if (this.InvokeRequired && IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(delegate
                        {
                            m_ProgressBarSteps = value;
                            progressBarState.Step = m_ProgressBarSteps;

                            progressBarState.Value = 0;

                            if (!ProgressBarVisibility)
                            {
                                ProgressBarVisibility = true;
                            }
                            this.Update();
                        }));
                }
                else
                {
                    m_ProgressBarSteps = value;
                    progressBarState.Step = m_ProgressBarSteps;
                    progressBarState.Value = 0;
                    
                    if (!ProgressBarVisibility)
                    {
                        ProgressBarVisibility = true;
                    }
                    this.Update();
                }
            }
        }

        public bool ProgressBarVisibility
        {
            get { return m_ProgressBarVisibility; }
            set
            {
                // The other setters read this property to decide whether the bar must be shown.
                if (this.InvokeRequired && IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(delegate
                        {
                            m_ProgressBarVisibility = value;
                            progressBarState.Visible = m_ProgressBarVisibility;
                            this.Update();
                        }));
                }
                else
                {
                    m_ProgressBarVisibility = value;
                    progressBarState.Visible = m_ProgressBarVisibility;
                    this.Update();
                }
            }
        }

        public BrandingSplashForm()
        {
            this.InitializeComponent();

            // This runs after InitializeComponent, so Transparent replaces the LightGray set
            // there; SetStyle must come first because a control rejects a transparent BackColor
            // unless SupportsTransparentBackColor is on.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Closing the form that Application.Run was started with in ShowSplash ends that message
        /// loop and lets the splash thread finish.
        /// </summary>
        public void Closing()
        {
            if (InvokeRequired && IsHandleCreated)
            {
                Invoke(new MethodInvoker(delegate { Close(); }));
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// A positive delay is in milliseconds and closes later through the timer, e.g. 2000 lets
        /// OnDestructionTimerTick run about two seconds later; zero or a negative delay closes at
        /// once.
        /// </summary>
        public void CloseSplash(int pDelay)
        {
            if (pDelay > 0)
            {
                DestructionTimer.Interval = pDelay;                
                DestructionTimer.Enabled = true;
            }
            else
            {
                Closing();
            }
        }

        /// <summary>
        /// The timer is stopped first so it cannot tick again, then the close goes through the
        /// facade with delay 0 so the cached form reference is cleared as well.
        /// </summary>
        private void OnDestructionTimerTick(object pSender, EventArgs pArgs)
        {
            DestructionTimer.Enabled = false;
            BrandingSplashScreen.Close(0); 
        }

        /// <summary>
        /// Blocks the calling thread in this form's message loop until the form closes;
        /// BrandingSplashScreen.Show calls it on a new thread, which therefore owns the window.
        /// </summary>
        public void ShowSplash()
        {
            Application.Run(this);
        }

        /// <summary>
        /// Advances the bar by the step size set through ProgressBarSteps; unlike the setters it
        /// does not make the bar visible.
        /// </summary>
        public void NextStep()
        {
            if (InvokeRequired && IsHandleCreated)
            {
                Invoke(new MethodInvoker(delegate { progressBarState.PerformStep(); }));
            }
            else
            {
                progressBarState.PerformStep();
            }
        }

        /// <summary>
        /// The following method hides the splash screen
        /// when a user clicks on it.
        /// </summary>
        private void OnSplashFormClick(object pSender, EventArgs pArgs)
        {
            // Hiding keeps the message loop running; the splash thread only ends once the form is
            // closed.
            this.Hide();
        }

        /// <summary>
        /// DestructionTimer was created inside components, so disposing components disposes the
        /// timer too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrandingSplashForm));
            this.components = new System.ComponentModel.Container();
            this.LabelInformation = new System.Windows.Forms.Label();
            this.DestructionTimer = new System.Windows.Forms.Timer(this.components);
            this.progressBarState = new Cysaren.Forms.ColoredProgressBar();
            this.SuspendLayout();
            // 
            // LabelInformation
            // 
            this.LabelInformation.AutoEllipsis = true;
            this.LabelInformation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.LabelInformation, "LabelInformation");
            this.LabelInformation.Name = "LabelInformation";
            this.LabelInformation.UseWaitCursor = true;
            this.LabelInformation.Click += new System.EventHandler(this.OnSplashFormClick);
            this.LabelInformation.DoubleClick += new System.EventHandler(this.OnSplashFormClick);
            // 
            // DestructionTimer
            // 
            this.DestructionTimer.Tick += new System.EventHandler(this.OnDestructionTimerTick);
            // 
            // progressBarState
            // 
            this.progressBarState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(150)))), ((int)(((byte)(206)))));
            resources.ApplyResources(this.progressBarState, "progressBarState");
            this.progressBarState.Name = "progressBarState";
            this.progressBarState.UseWaitCursor = true;
            this.progressBarState.Click += new System.EventHandler(this.OnSplashFormClick);
            // 
            // BrandingSplashForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = global::Cysaren.ServerSentinel.Core.Properties.Resources.Branding_SplashScreen;
            this.ControlBox = false;
            this.Controls.Add(this.progressBarState);
            this.Controls.Add(this.LabelInformation);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrandingSplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.DeepPink;
            this.UseWaitCursor = true;
            this.Click += new System.EventHandler(this.OnSplashFormClick);
            this.DoubleClick += new System.EventHandler(this.OnSplashFormClick);
            this.ResumeLayout(false);
        }
    }
    
    public static class BrandingSplashScreen
    {
        private static BrandingSplashForm m_SplashForm;
        /// <summary>
        /// The first read after Close(0) cleared the field builds a fresh, unshown form, so even a
        /// property read after closing creates a new instance.
        /// </summary>
        private static BrandingSplashForm SplashForm
        {
            get
            {
                if (m_SplashForm == null)
                {
                    m_SplashForm = new BrandingSplashForm();
                }

                return m_SplashForm;
            }
            set
            {
                m_SplashForm = value;
            }
        }

        public static string Information
        {
            get
            {
                return SplashForm.Information;
            }
            set
            {
                SplashForm.Information = value;
            }
        }

        /// <summary>
        /// Zero closes now and drops the cached form; any other value goes to CloseSplash, where a
        /// positive value starts the timer and a negative one closes at once but keeps the cached
        /// reference.
        /// </summary>
        public static void Close(int pDelay)
        {
            if (pDelay == 0)
            {
                SplashForm.Closing();
                SplashForm = null;
            }
            else
            {
                SplashForm.CloseSplash(pDelay);
            }
        }

        public static void Hide()
        {
            SplashForm.Hide();
        }

        /// <summary>
        /// Builds the form when this class is first used; its window is only shown later, when
        /// ShowSplash runs it on the splash thread.
        /// </summary>
        static BrandingSplashScreen()
        {
            SplashForm = new BrandingSplashForm();
        }

        /// <summary>
        /// With the no-splash parameter nothing is shown, but the cached form still exists, so the
        /// forwarding setters below keep working on a form that never appears.
        /// </summary>
        public static void Show()
        {
            string lCommandLineArg = GlobalDefinitions.START_PARM_NO_SPLASH;

            if (!Cysaren.Utils.CommandLineParser.ContainsParam(lCommandLineArg))
            {
                // The thread is a foreground thread, so it keeps the process alive while the
                // splash is open.
                Thread splashThread = new Thread(new ThreadStart(SplashForm.ShowSplash));
                splashThread.Start();
            }
        }

        /// <summary>
        /// These forwarders reach the same cached form, so values set before Show are already in
        /// place when the window appears.
        /// </summary>
        public static int ProgressBarValue
        {
            get
            {
                return SplashForm.ProgressBarValue;
            }
            set
            {
                SplashForm.ProgressBarValue = value;
            }
        }

        public static int ProgressBarMaxValue
        {
            get
            {
                return SplashForm.ProgressBarMaxValue;
            }
            set
            {
                SplashForm.ProgressBarMaxValue = value;
            }
        }

        public static int ProgressBarSteps
        {
            get
            {
                return SplashForm.ProgressBarSteps;
            }
            set
            {
                SplashForm.ProgressBarSteps = value;
            }
        }

        public static bool ProgressBarVisibility
        {
            get
            {
                return SplashForm.ProgressBarVisibility;
            }
            set
            {
                SplashForm.ProgressBarVisibility = value;
            }
        }

        /// <summary>
        /// The form's NextStep marshals onto the splash thread when needed.
        /// </summary>
        public static void NextStep()
        {
            SplashForm.NextStep();
        }
    }
}
