/*
 * Wraps an asynchronous delegate as a WPF command that turns itself off while a run is in
 * progress, shows any exception in a message box, and turns itself back on afterwards by raising
 * CanExecuteChanged itself.
 */
using System.Windows.Input;

public class AsyncCommand : ICommand
{
    private readonly Func<object?, Task> _executeAsync;
    private readonly Predicate<object?>? _canExecute;

    /// <summary>
    /// Set for the whole of one Execute call; CanExecute returns false while it is true, so bound
    /// controls cannot start a second run that overlaps the first.
    /// </summary>
    private bool _isExecuting;

    public AsyncCommand(
        Func<object?, Task> executeAsync,
        Predicate<object?>? canExecute = null)
    {
        _executeAsync = executeAsync;
        _canExecute = canExecute;
    }

    public bool CanExecute(object? parameter)
    {
        return !_isExecuting
            && (_canExecute == null
            || _canExecute(parameter));
    }

    public async void Execute(object? parameter)
    {
        _isExecuting = true;
        // Bound controls re-query CanExecute only when this event fires, so it is raised before
        // the await and again in the finally block.
        RaiseCanExecuteChanged();

        try
        {
            await _executeAsync(parameter);
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(
                $"Fout: {ex.Message}",
                "AsyncCommand");
        }
        finally
        {
            _isExecuting = false;
            RaiseCanExecuteChanged();
        }
    }

    public event EventHandler? CanExecuteChanged;

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
