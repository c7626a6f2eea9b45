using System.Windows.Input;

namespace Bank_WPF
{
    // Eigen command object dat funktionaliteit heeft.
    public class clsCustomCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;
        private readonly Action<object>? execute_txtTextChanged;
        private readonly object? canExecute_txtTextChanged;

        public clsCustomCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// This overload also sets the two properties. canExecute stays null, so the command is
        /// always enabled.
        /// </summary>
        public clsCustomCommand(Action<object> execute_rdbNieuweVerr_Checked, ICommand rdbNieuweVerr_Checked)
        {
            this.execute = execute_rdbNieuweVerr_Checked;
            Execute_rdbNieuweVerr_Checked = execute_rdbNieuweVerr_Checked;
            RdbNieuweVerr_Checked = rdbNieuweVerr_Checked;
        }

        /// <summary>
        /// This overload also sets the txtTextChanged fields, which nothing reads. canExecute stays
        /// null, so the command is always enabled.
        /// </summary>
        public clsCustomCommand(Action<object> execute_txtTextChanged, object canExecute_txtTextChanged)
        {
            this.execute = execute_txtTextChanged;
            this.execute_txtTextChanged = execute_txtTextChanged;
            this.canExecute_txtTextChanged = canExecute_txtTextChanged;
        }

        public Action<object> Execute_rdbNieuweVerr_Checked { get; }

        public ICommand RdbNieuweVerr_Checked { get; }

        // Since we rely on the command manager to invalidate and reevaluate RelayCommand, we must provide
        // reevaluation through the CanExecuteChanged event by raising an event when necessary.
        public event EventHandler CanExecuteChanged
        {
            // The handler is forwarded to CommandManager, so the command is requeried on general
            // UI input. RequerySuggested holds its handlers weakly.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled.
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
