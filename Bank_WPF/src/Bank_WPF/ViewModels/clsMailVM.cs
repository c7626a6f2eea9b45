/*
 * Empty view model with a parameterless constructor and no state.
 */
namespace Bank_WPF.ViewModels
{
    internal class clsMailVM
    {
        public clsMailVM()
        {

        }
    }
}
