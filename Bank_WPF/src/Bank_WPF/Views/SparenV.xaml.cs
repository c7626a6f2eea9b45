using Bank_WPF.CommonUI;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Interaction logic for sparenV.xaml
    /// </summary>
    public partial class SparenV : UserControl
	{
		public SparenV()
		{
			this.InitializeComponent();      
		}

		private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Input is filtered only once a model deriving from clsCommonModelPropertiesBase is
			// bound; before that, typed text passes through untouched.
			if (this.DataContext is Bank_Common.clsCommonModelPropertiesBase == false)
			{
				return;
			}

			// This handler is wired to txtBedrag alone, so the payee and comment boxes accept any
			// text.
			CommonUIHelpers.Execute_txtPreviewTextInput(e);
		}
	}
}
