/*
 * Wraps another ICommand so that optional BeforeExecute and AfterExecute callbacks run around each
 * execution, while CanExecute reports true regardless of the wrapped command.
 */
using System;
using System.Windows.Input;

namespace PcControlCenter.Helper
{
    public class CommandProxy : ICommand
{
    private readonly ICommand _originalCommand;

    public Action BeforeExecute { get; set; }
    public Action AfterExecute { get; set; }

    public CommandProxy(ICommand originalCommand)
    {
        _originalCommand = originalCommand;
    }
    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        BeforeExecute?.Invoke();
        // If the wrapped command throws, AfterExecute does not run.
        _originalCommand.Execute(parameter);
        AfterExecute?.Invoke();
    }
    public ICommand GetOriginalCommand()
    {
        return _originalCommand;
    }
}
}
