using System.Windows;
using System.Windows.Controls;
using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Interaction logic for SubCatV.xaml
    /// </summary>
    public partial class SubCatV : UserControl
	{ 
		public SubCatV()
		{
			// The code-behind only loads the markup; no handlers are attached here.
			this.InitializeComponent();         			
		}
	}
}
