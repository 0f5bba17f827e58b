/*
 * Wraps an action and an optional predicate as an ICommand for binding: Execute forwards the
 * parameter to the action, and CanExecute to the predicate.
 */
using System;
using System.Windows.Input;
namespace SuperGridSettingsDownload.ViewModel
{
    public class BaseCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public BaseCommand(Action<object> Execute, Predicate<object> CanExecute = null)
        {
            _execute = Execute;
            _canExecute = CanExecute;
        }

        private Action<object> _execute;
        private Predicate<object> _canExecute;

        public bool CanExecute(object parameter)
        {
            if (_canExecute != null)
            {
                return _canExecute(parameter);
            }
            return true;//if there is no can execute default to true
        }

        public void Execute(object parameter)
        {
            // A null action is accepted by the constructor and only throws NullReferenceException
            // when Execute is called.
            _execute(parameter);
        }
    }
}
