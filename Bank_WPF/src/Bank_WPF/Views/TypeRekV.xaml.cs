using System.Windows;
using System.Windows.Controls;
using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Interaction logic for TypeRekV.xaml
    /// </summary>
    public partial class TypeRekV : UserControl
	{
		public TypeRekV()
		{
			// The code-behind only loads the markup; no handlers are attached here.
			this.InitializeComponent();         			
		}
	}
}
