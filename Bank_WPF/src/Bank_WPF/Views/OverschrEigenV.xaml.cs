/*
 * Code-behind for the view where transfers between own accounts are entered. Each PreviewTextInput
 * event from the amount TextBox is passed to a shared helper before the typed text reaches the
 * box.
 */
using System.Windows.Controls;
using System.Windows.Input;

using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// UserControl voor ingeven van overschrijvingen eigen rekeningen
    /// </summary>
    public partial class OverschrEigenV : UserControl
    {
        //**************
        // Constructor
        //**************
        public OverschrEigenV() => InitializeComponent();

        ////*******************************************
        //// Execute Handlers voor TextBox
        ////*******************************************
        private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The helper runs only once a view model derived from clsCommonModelPropertiesBase is
            // bound, so with no such DataContext this handler leaves input alone.
            if(DataContext is clsCommonModelPropertiesBase)
                CommonUI.CommonUIHelpers.Execute_txtPreviewTextInput(e);
        }
    }
}
