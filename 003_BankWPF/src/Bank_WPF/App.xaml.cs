using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace Bank_WPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // Overriding the metadata in the static constructor runs before any element is
            // created. Bindings then format dates and numbers with the user's culture, not the
            // en-US default.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
    }
}
