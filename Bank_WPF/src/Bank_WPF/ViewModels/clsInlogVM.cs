/*
 * Declares clsInlogVM with no members beyond what clsCommonModelPropertiesBase gives it.
 */
using System.Windows;
using System.Windows.Controls;

using Bank_Common;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels
{
    public class clsInlogVM : clsCommonModelPropertiesBase
    {
    }
}
