using System;
using System.Windows.Input;

namespace SubtitleTranscription.UIManager
{
    /// <summary>
    /// A button command running the given action; without a canExecute it can always run.
    /// </summary>
    public class ButtonCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public event EventHandler CanExecuteChanged;

        public ButtonCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
