/*
 * A command for binding to controls that wraps a required execute action and an optional
 * can-execute predicate.
 */
namespace Cysaren.UI.Commands
{
    using System;
    using System.Diagnostics;
    using System.Windows.Input;

    public class DelegateCommand : ICommand
    {
        readonly Predicate<object> m_CanExecute;

        readonly Action<object> m_Execute;

        public DelegateCommand(Action<object> pExecute)
            : this(pExecute, null)
        {
        }

        public DelegateCommand(Action<object> pExecute, Predicate<object> pCanExecute)
        {
            if (pExecute == null)
            {
                throw new ArgumentNullException("pExecute");
            }

            this.m_Execute = pExecute;
            this.m_CanExecute = pCanExecute;
        }

        /// <summary>
        /// Handlers join WPF's global requery signal, so bound controls recheck CanExecute on input
        /// and focus changes without this class raising anything.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        [DebuggerStepThrough]
        public bool CanExecute(object pParameter)
        {
            // With no predicate the command is always executable.
            return this.m_CanExecute == null || this.m_CanExecute(pParameter);
        }

        public void Execute(object pParameter)
        {
            // The predicate is not consulted here, so callers that invoke Execute directly bypass
            // it.
            this.m_Execute(pParameter);
        }
    }
}
