using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.Utils.Forms
{
    /// <summary>
    /// One step of an <see cref="AssistanceForm"/>: a user control that shows and edits a part of the
    /// assistant's edit object. The form loads each step through <see cref="EditObject"/>, asks
    /// <see cref="ValidToGoOn"/> and <see cref="OnNextStep"/> before it moves on, and writes the
    /// steps back through <see cref="ApplySettings"/> when the user finishes.
    /// </summary>
    public class AssistanceStep : UserControl, INotifyPropertyChanged
    {
        private object m_EditObject;

        /// <summary>
        /// Raised by a step when its input changed; the form then checks its buttons again.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Title of the step, shown in the header of the assistant.
        /// </summary>
        [Browsable(false)]
        public virtual string Title
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Subtitle of the step, shown below the title.
        /// </summary>
        [Browsable(false)]
        public virtual string SubTitle
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The object the assistant edits. Steps override the setter to fill their fields from it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object EditObject
        {
            get { return m_EditObject; }
            set { m_EditObject = value; }
        }

        /// <summary>
        /// Whether the input of this step is complete, so the assistant may go on.
        /// </summary>
        [Browsable(false)]
        public virtual bool ValidToGoOn
        {
            get { return true; }
        }

        /// <summary>
        /// Called when the user leaves this step forward. Returns false to stay on the step.
        /// </summary>
        public virtual bool OnNextStep()
        {
            return true;
        }

        /// <summary>
        /// Writes the fields of this step to <paramref name="pEditObject"/>.
        /// </summary>
        public virtual void ApplySettings(object pEditObject)
        {
        }

        /// <summary>
        /// Called when the assistant closes.
        /// </summary>
        public virtual void Closing()
        {
        }

        /// <summary>
        /// Tells the assistant that the input of this step changed.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs pArgs)
        {
            PropertyChangedEventHandler lHandler = PropertyChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }
    }
}
