/*
 * Serves as a wizard step control for the SNMP action assistant. It keeps a link to its parent
 * form and lets a step announce when it needs, or no longer needs, the Return key for its own
 * input. Listeners subscribe through two events whose add and remove accessors update the backing
 * delegates with a compare-and-swap loop. The step raises these events through the two On methods.
 * The title comes from a string resource, and disposal releases the designer container before the
 * base control.
 */
using System;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    public class AssistanceStepContainer : AssistanceStep, Cysaren.Utils.IRequireReturnKey
    {
        public AssistanceStepContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer layout is applied before the
        /// parent form is stored.
        /// </summary>
        public AssistanceStepContainer(AssistanceFormActionSnmp pParent) : this()
        {
            AssistanceParent = pParent;
        }

        #region Private Fields

        AssistanceFormActionSnmp m_AssistanceParent;

        System.ComponentModel.IContainer components;

        #endregion

        #region Public members

        public virtual AssistanceFormActionSnmp AssistanceParent
        {
            get
            {
                return m_AssistanceParent;
            }
            set
            {
                m_AssistanceParent = value;
            }
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the control's localized properties from its resource file and applies them while
        /// layout is suspended, so layout is recalculated once when ResumeLayout runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepContainer));
            this.SuspendLayout();
            // 
            // AssistanceStepContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AssistanceStepContainer";
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing multicast delegates for the two events; each stays null while no handler is
        /// subscribed.
        /// </summary>
        EventHandler KeyEnterRequiredForInputEvent;
        EventHandler KeyEnterNoMoreRequiredEvent;

        #endregion

        #region Public Methods

        public event EventHandler KeyEnterRequiredForInput
        {
            add
            {
                // Takes a snapshot of the current list, builds a combined list, and stores it only
                // if the field still holds that snapshot. If another thread changed the field
                // meanwhile, CompareExchange returns the newer value and the loop retries from it,
                // so no concurrent subscription is lost.
                EventHandler handle = KeyEnterRequiredForInputEvent;
                EventHandler preHandle;
                do
                {
                    preHandle = handle;
                    EventHandler HandlerPlusNew = (EventHandler)Delegate.Combine(preHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange(ref KeyEnterRequiredForInputEvent, HandlerPlusNew, preHandle);
                }
                while (handle != preHandle);
            }
            remove
            {
                EventHandler handle = KeyEnterRequiredForInputEvent;
                EventHandler preHandle;
                do
                {
                    preHandle = handle;
                    // Delegate.Remove returns null once the last handler is removed, which puts
                    // the field back to its empty state.
                    EventHandler HandlerPlusNew = (EventHandler)Delegate.Remove(preHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange(ref KeyEnterRequiredForInputEvent, HandlerPlusNew, preHandle);
                }
                while (handle != preHandle);
            }
        }

        public event EventHandler KeyEnterNoMoreRequired
        {
            add
            {
                EventHandler handle = KeyEnterNoMoreRequiredEvent;
                EventHandler preHandle;
                do
                {
                    preHandle = handle;
                    EventHandler HandlerPlusNew = (EventHandler)Delegate.Combine(preHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange(ref KeyEnterNoMoreRequiredEvent, HandlerPlusNew, preHandle);
                }
                while (handle != preHandle);
            }
            remove {
                EventHandler handle = KeyEnterNoMoreRequiredEvent;
                EventHandler preHandle;
                do
                {
                    preHandle = handle;
                    EventHandler HandlerPlusNew = (EventHandler)Delegate.Remove(preHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange(ref KeyEnterNoMoreRequiredEvent, HandlerPlusNew, preHandle);
                }
                while (handle != preHandle);
            }
            
        }

        public void OnKeyEnterRequiredForInput(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            // Invokes the handlers only when at least one is subscribed; with no subscribers the
            // call does nothing.
            if (KeyEnterRequiredForInputEvent != null)
            {
                KeyEnterRequiredForInputEvent(pUserControl, pArgs);
            }
        }

        /// <summary>
        /// The sender handed to the handlers is pUserControl as given, which need not be this
        /// instance.
        /// </summary>
        public void OnKeyEnterNoMoreRequired(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            if (KeyEnterNoMoreRequiredEvent != null)
            {
                KeyEnterNoMoreRequiredEvent(pUserControl, pArgs);
            }
        }

        /// <summary>
        /// Every step of this type reports the same header text, taken from the library's
        /// resources.
        /// </summary>
        public override string Title
        {
            get {
                return Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ActionHeader;
            }
        }

        /// <summary>
        /// <see cref="M:System.Windows.Forms.UserControl.Dispose(System.Boolean)"/>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit Dispose, not from
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
