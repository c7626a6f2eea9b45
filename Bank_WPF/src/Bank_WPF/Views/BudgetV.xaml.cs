/*
 * Code-behind of the budget window, doing nothing beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Het budgetvenster.
    /// </summary>
    public partial class BudgetV : Window
    {
        public BudgetV()
        {
            InitializeComponent();
        }
    }
}
