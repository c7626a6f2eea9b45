/*
 * Code-behind for a WPF user control that mirrors DomV's amount-input handling.
 */
using System.Windows;

using System.Windows.Controls;

using System.Windows.Input;

using Bank_Common;

using Bank_WPF.CommonUI;

namespace Bank_WPF.Views;
/// <summary>
/// Interaction logic for GeldOpnameV.xaml
/// </summary>
public partial class GeldOpnameV : UserControl
{
    public GeldOpnameV()
    {
        InitializeComponent();
    }

    private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        // Runs before the text box inserts the typed text, and is skipped unless the data context
        // is a clsCommonModelPropertiesBase.
        if (this.DataContext is clsCommonModelPropertiesBase) 
            CommonUIHelpers.Execute_txtPreviewTextInput(e);
    }
}
