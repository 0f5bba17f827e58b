/*
 * Adapts a pair of delegates to ICommand. Execute forwards its parameter to the action given at
 * construction, and CanExecute asks the optional predicate, answering true when none was supplied.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SuperGridSettings.ViewModel;

namespace SuperGridSettings.ViewModel
{
    /// <summary>
    /// Base Command Implementation class.
    /// </summary>
    public class BaseCommand : ICommand
    {
        private Action<object> _execute;
        private Predicate<object> _canExecute;

        /// <summary>
        /// Leaving CanExecute at its null default makes the command always executable. Both
        /// delegates are stored exactly as passed.
        /// </summary>
        public BaseCommand(Action<object> Execute, Predicate<object> CanExecute = null)
        {
            this._execute = Execute;
            this._canExecute = CanExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (this._canExecute != null)
            {
                return this._canExecute(parameter);
            }
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
