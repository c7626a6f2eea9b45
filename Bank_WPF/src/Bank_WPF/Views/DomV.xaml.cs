/*
 * Code-behind for a WPF user control: the constructor builds its XAML content, and the preview
 * text handler passes typed input to a shared helper.
 */
using System.Windows;

using System.Windows.Controls;

using System.Windows.Input;

using Bank_Common;

using Bank_WPF.CommonUI;

namespace Bank_WPF.Views;
/// <summary>
/// Interaction logic for DomV.xaml
/// </summary>
public partial class DomV : UserControl
{
    public DomV()
    {
        InitializeComponent();
    }

    private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        if (this.DataContext is clsCommonModelPropertiesBase) 
            CommonUIHelpers.Execute_txtPreviewTextInput(e);
    }
}
