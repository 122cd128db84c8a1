/*
 * Wraps two delegates as an ICommand: Execute runs the action, and CanExecute asks the predicate
 * with the same parameter.
 */
using System;

namespace timetableWatcher_V3
{
    using System.Windows.Input;

    internal class RelayCommand : ICommand
    {
        private Action<object> execute;
        private Predicate<object> canExecute;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Both delegates are required, and a null for either throws ArgumentNullException, so a
        /// constructed command always holds a predicate.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            if (canExecute == null)
            {
                throw new ArgumentNullException("canExecute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute != null && this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
