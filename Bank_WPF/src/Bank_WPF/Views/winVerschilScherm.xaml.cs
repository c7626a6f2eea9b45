using Bank_WPF.CommonUI;
using Bank_WPF.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    public partial class winVerschilScherm : Window
    {
        public winVerschilScherm()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object? sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this);
            // Before the window is attached to a visual tree there is no composition target, and
            // no scaling is applied.
            if (source?.CompositionTarget == null) return;

            // TransformToDevice gives the device-to-DIP ratio, so at 150% scaling M11 and M22 are
            // 1.5; dividing by it undoes the system scaling.
            double dpiX = source.CompositionTarget.TransformToDevice.M11;
            double dpiY = source.CompositionTarget.TransformToDevice.M22;

            double invDpiX = 1.0 / dpiX;
            double invDpiY = 1.0 / dpiY;

            // Schaal de content, niet de logische WPF-afmetingen
            if (Content is FrameworkElement root)
                root.LayoutTransform = new System.Windows.Media.ScaleTransform(invDpiX, invDpiY);

            // Werkgebied in logische pixels (WPF praten in DIPs)
            var wa = System.Windows.SystemParameters.WorkArea;

            // With the XAML size of 400 by 700 at 150% scaling, the window becomes about 267 by
            // 467 DIPs.
            Width = (Width / dpiX);
            Height = (Height / dpiY);

            double scalefactor = 1;

            if (Height >= wa.Height / 2)
            {
                // The factor is rounded down to two decimals so the window never exceeds half the
                // work area. For example, a work-area height of 1000 and a window height of 600
                // give 0.766, which floors to 0.76, so the height becomes 456.
                scalefactor = (wa.Height / 2 - 40) / Height;
                double rounded = Math.Floor(scalefactor * 100) / 100.0;
                Height = Height * rounded;
            }


            // Positioneer rechtsonder binnen werkgebied
            Left = wa.Left + wa.Width - (40 / dpiX) - Width;
            // The window starts at the vertical middle, which fills the lower half of the work
            // area.
            Top = wa.Top + wa.Height / 2;
            WindowStartupLocation = WindowStartupLocation.Manual;
        }
    }

    public partial class winVerschilSchermMa : Window
    {
        public winVerschilSchermMa()
        {
            InitializeComponent();
        }
    }
}
