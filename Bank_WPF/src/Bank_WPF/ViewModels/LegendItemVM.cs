/*
 * Presents a LegendItem for binding: its name, amount and two brushes are copied once at
 * construction and paired with a click command.
 */
using System.Windows.Input;
using System.Windows.Media;
using Bank_Models.Models;

namespace Bank_WPF.ViewModels;
public class LegendItemVM
{
    public string Name { get; }
    public decimal Amount { get; }
    public Brush Color { get;  }
    public Brush Color2 { get; }

    public ICommand ClickCommand { get; }

    public LegendItemVM(LegendItem model, ICommand clickCommand)
    {
        Name = model.Name;
        Amount = model.Amount;
        Color = model.Color;
        Color2 = model.Color2;
        ClickCommand = clickCommand;
    }
}
