using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Bank_WPF.CommonUI
{
    /// <summary>
    /// Joins an event of a control to a command of its view model, in XAML:
    /// <c>Loaded="{cu:clsEventCommand cmdLoaded}"</c>. The handler looks the named ICommand up on the
    /// control's DataContext and runs it with the control as parameter (with the event's arguments
    /// when EventArgs is true), if CanExecute allows. Button and check box clicks use their own
    /// Command property instead.
    /// </summary>
    public class clsEventCommand : MarkupExtension
    {
        public clsEventCommand(string command)
        {
            Command = command;
        }

        public string Command { get; set; }

        public bool EventArgs { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            Type handlerType = target.TargetProperty is EventInfo info
                ? info.EventHandlerType
                : ((MethodInfo)target.TargetProperty).GetParameters()[1].ParameterType;
            var uitvoeren = typeof(clsEventCommand).GetMethod(nameof(Uitvoeren), BindingFlags.NonPublic | BindingFlags.Instance);
            return Delegate.CreateDelegate(handlerType, this, uitvoeren);
        }

        private void Uitvoeren(object sender, System.EventArgs e)
        {
            var context = (sender as FrameworkElement)?.DataContext;
            var command = context?.GetType().GetProperty(Command)?.GetValue(context) as ICommand;
            object parameter = EventArgs ? e : sender;
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
