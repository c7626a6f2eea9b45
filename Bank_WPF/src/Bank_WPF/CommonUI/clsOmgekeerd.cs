using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Bank_WPF.CommonUI
{
    /// <summary>
    /// A field shows as a read-only text while browsing and as its editor (a ComboBox, DatePicker or
    /// CheckBox) while editing. The text binds MijnSelectedItem.MijnVisibility or StatusReadOnly as it
    /// is, the editor through this converter: Visible becomes Collapsed and anything else Visible; a
    /// bool becomes its opposite.
    /// </summary>
    public class clsOmgekeerd : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool b)
                return !b;
            return value is Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
