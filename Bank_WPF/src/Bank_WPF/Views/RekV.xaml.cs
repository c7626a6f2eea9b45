using System.Windows.Controls;
using System.Windows.Input;

using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// UserControl voor inlezen en bewaren van de rekeningen
    /// </summary>
    public partial class RekV : UserControl
    {
        //**************
        // Constructor
        //**************
        public RekV() => InitializeComponent();

        ////*******************************************
        //// Execute Handlers voor beginSaldo TextBox
        ////*******************************************
        private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The opening balance is filtered only when the DataContext derives from
            // clsCommonModelPropertiesBase; otherwise every typed character is accepted as is.
            if (DataContext is clsCommonModelPropertiesBase)
                CommonUI.CommonUIHelpers.Execute_txtPreviewTextInput(e);
        }
    }
}
