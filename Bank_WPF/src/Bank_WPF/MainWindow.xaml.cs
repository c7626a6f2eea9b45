using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.ViewModels;
using Bank_WPF.Views;

namespace Bank_WPF
{
    public partial class MainWindow : Window
    {
        // Win32 constants
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Clearing this bit in GWL_STYLE removes the maximize button from the title bar.
        /// </summary>
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_SYSMENU = 0x80000; // optioneel, behoudt system menu
        private const uint SC_CLOSE = 0xF060;
        private const uint SC_MAXIMIZE = 0xF030;
        private const uint MF_BYCOMMAND = 0x00000000;
        /// <summary>
        /// NOMOVE and NOSIZE keep the position and size. FRAMECHANGED makes Windows redraw the
        /// frame with the new style.
        /// </summary>
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_FRAMECHANGED = 0x0020;

        // Hulpen om relatief te positioneren
        /// <summary>
        /// Total width expressed as fraction of WorkArea (0.0–1.0).
        /// </summary>
        public double WidthFraction { get; set; } = 1.0;

        /// <summary>
        /// Total height expressed as fraction of WorkArea (0.0–1.0).
        /// </summary>
        public double HeightFraction { get; set; } = 1.0;

        /// <summary>
        /// Left margin as a fraction (0.0–1.0).
        /// </summary>
        public double LeftFraction { get; set; }

        /// <summary>
        /// Top margin as a fraction (0.0–1.0).
        /// </summary>
        public double TopFraction { get; set; }

        public MainWindow()
        {
            InitializeComponent();

            // Dynamically set sizes and position (ensure after InitializeComponent)
            this.WidthFraction = 0.7;
            // The fraction properties are set here, but OnLoaded does not read them. The window is
            // placed at fixed coordinates instead.
            this.HeightFraction = 0.75;
            this.LeftFraction = 0.1;
            this.TopFraction = 0.1;

            // Ensure geometry is applied after the window is realized
            this.Loaded += OnLoaded;

            // The window starts with the transactions not yet settled.
            rdbNietVerrekend.IsChecked = true;
        }

        #region Win32 interop
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        static extern bool DeleteMenu(IntPtr hMenu, uint uPosition, uint uFlags);
        #endregion

        /// <summary>
        /// The native handle exists only after the window is realised, which is why this runs on
        /// Loaded and not in the constructor.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;

            // Verwijder maximize button op native niveau en verberg close via system menu
            int style = GetWindowLong(hwnd, GWL_STYLE);
            style &= ~WS_MAXIMIZEBOX;
            // Without the following SetWindowPos call, the changed style is not shown until the
            // frame repaints.
            SetWindowLong(hwnd, GWL_STYLE, style);

            // Force non-client area update
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_FRAMECHANGED);

            // Verwijder Close en Maximize uit het systeemmenu (alt+space) en onderdrukt close-knop
            var sysMenu = GetSystemMenu(hwnd, false);
            // Removing SC_CLOSE from the system menu also disables the title-bar close button and
            // Alt+F4. The window must be closed some other way.
            DeleteMenu(sysMenu, SC_CLOSE, MF_BYCOMMAND);
            DeleteMenu(sysMenu, SC_MAXIMIZE, MF_BYCOMMAND);

            // DPI correctie berekenen
            var source = PresentationSource.FromVisual(this);
            // The lines after this return are skipped when there is no composition target. The
            // native menu and style changes above still apply.
            if (source?.CompositionTarget == null) return;

            double dpiX = source.CompositionTarget.TransformToDevice.M11;
            double dpiY = source.CompositionTarget.TransformToDevice.M22;
            // This is the inverse of the device scale. At 150% DPI, M11 is 1.5, so the scale is
            // about 0.667, which cancels WPF's DPI scaling of the content.
            double scaleX = 1.0 / dpiX;
            double scaleY = 1.0 / dpiY;

            if (Content is FrameworkElement rootElement)
                rootElement.LayoutTransform = new ScaleTransform(scaleX, scaleY);

            var workArea = SystemParameters.WorkArea;

            // The size is divided by the DPI factor. For example, a width of 1200 at 1.5 becomes
            // 800.
            this.Width = this.Width / dpiX;
            this.Height = this.Height / dpiY;

            // Opgeven locatie
            this.Left = 20.0;
            this.Top = 20.0;
            // Setting this after Loaded has no effect on the first positioning. Left and Top are
            // what place the window.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
        }

        #region Menu
        /// <summary>
        /// Each screen stands in its tab (MainWindow.xaml), with its view model as DataContext; a menu
        /// item only opens the tab, and the tab's X closes it through the view model's cmdClose.
        /// </summary>
        private void mnuCat_Click(object sender, RoutedEventArgs e) => ToonTab(tabCat);

        private void mnuSubCat_Click(object sender, RoutedEventArgs e) => ToonTab(tabSubCat);

        private void mnuLinkCatSubCat_Click(object sender, RoutedEventArgs e) => ToonTab(tabLinkCatSubCat);

        private void mnuRek_Click(object sender, RoutedEventArgs e) => ToonTab(tabRek);

        private void mnuTypeRek_Click(object sender, RoutedEventArgs e) => ToonTab(tabTypeRek);

        private void mnuVerrekend_Click(object sender, RoutedEventArgs e) => ToonTab(tabVerrekend);

        private void mnuDom_Click(object sender, RoutedEventArgs e) => ToonTab(tabDom);

        private void mnuSaldos_Click(object sender, RoutedEventArgs e) => ToonTab(tabSaldos);

        private void mnuSaldosMa_Click(object sender, RoutedEventArgs e) => ToonTab(tabSaldosMa);

        private void mnuSaldosAlgemeen_Click(object sender, RoutedEventArgs e) => ToonTab(tabSaldosAlgemeen);

        private void mnuSaldosAlgemeenDTG_Click(object sender, RoutedEventArgs e) => ToonTab(tabSaldosAlgemeenDTG);

        private void mnuQuery_Click(object sender, RoutedEventArgs e)
        {
            (Application.Current.Windows.OfType<winQuery>().SingleOrDefault() ?? new winQuery()).Show();
        }

        private void mnuBudget_Click(object sender, RoutedEventArgs e)
        {
            (Application.Current.Windows.OfType<BudgetV>().SingleOrDefault() ?? new BudgetV()).Show();
        }

        /// <summary>
        /// Brings back the choice of database and the log-in.
        /// </summary>
        private void mnuSelectie_Click(object sender, RoutedEventArgs e)
        {
            new winSelectie().Show();
        }
        #endregion

        #region Verrichtingen
        private readonly clsVerrichtingDataService MijnVerrichtingService = new clsVerrichtingDataService();

        /// <summary>
        /// The transactions not yet settled, each in the view of its type; only the one the query
        /// window chose when Common.VerrichtingID is set.
        /// </summary>
        private void rdbNietVerrekend_Checked(object sender, RoutedEventArgs e)
        {
            VerrichtingenModus();
            ToonVerrichtingen(MijnVerrichtingService.GetAllVerrichtingen()
                .Where(v => Common.VerrichtingID <= 0 || v.VerrichtingID == Common.VerrichtingID));
        }

        /// <summary>
        /// The cancelled transactions, read-only.
        /// </summary>
        private void rdbGeannuleerd_Checked(object sender, RoutedEventArgs e)
        {
            VerrichtingenModus();
            ToonVerrichtingen(MijnVerrichtingService.GetAllGeannuleerd());
        }

        /// <summary>
        /// Shows the seven kinds of transaction to choose from.
        /// </summary>
        private void rdbNieuweVerr_Checked(object sender, RoutedEventArgs e)
        {
            grdUserControls.Children.Clear();
            foreach (RadioButton rdb in stkNieuweVerrichtingen.Children)
                rdb.IsChecked = false;
            grbNieuweVerrichtingen.Visibility = Visibility.Visible;
            stkNieuweVerrichtingen.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// A new transaction of the chosen kind (its Tag is the VerrichtingTypeID); only a deposit is
        /// a credit.
        /// </summary>
        private void rdbVerrichtingType_Checked(object sender, RoutedEventArgs e)
        {
            int type = int.Parse((string)((RadioButton)sender).Tag);
            grdUserControls.Children.Clear();
            grdUserControls.Children.Add(VerrichtingView(new clsVerrichtingM
            {
                VerrichtingTypeID = type,
                Debet = type != 4,
                VerrichtingDatum = DateTime.Now,
                MemoDatum = DateTime.Today
            }));
        }

        /// <summary>
        /// After Verrekenen or Annuleren: a new entry goes and its choice is cleared; else the pending
        /// list is read again, all of it.
        /// </summary>
        public void VerrichtingVerwerkt()
        {
            if (rdbNieuweVerr.IsChecked == true)
            {
                foreach (RadioButton rdb in stkNieuweVerrichtingen.Children)
                    rdb.IsChecked = false;
                grdUserControls.Children.Clear();
                return;
            }
            Common.VerrichtingID = 0;
            rdbNietVerrekend.IsChecked = false;
            rdbNietVerrekend.IsChecked = true;
        }

        private void VerrichtingenModus()
        {
            tabVenster.Visibility = Visibility.Collapsed;
            stckVerrichtingen.Visibility = Visibility.Visible;
            grbNieuweVerrichtingen.Visibility = Visibility.Collapsed;
        }

        private void ToonVerrichtingen(IEnumerable<clsVerrichtingM> verrichtingen)
        {
            var lijst = new StackPanel();
            foreach (var verrichting in verrichtingen.OrderBy(v => v.MemoDatum))
                lijst.Children.Add(VerrichtingView(verrichting));
            grdUserControls.Children.Clear();
            grdUserControls.Children.Add(new ScrollViewer { Content = lijst });
        }

        /// <summary>
        /// The view of the transaction's type: Bancontact, Geldopname and Cash aankoop share
        /// GeldOpnameV.
        /// </summary>
        private static UserControl VerrichtingView(clsVerrichtingM verrichting)
        {
            UserControl view = verrichting.VerrichtingTypeID switch
            {
                3 => new SparenV(),
                4 => new StortingV(),
                5 => new OverschrEigenV(),
                6 => new OverschrDerdeV(),
                _ => new GeldOpnameV()
            };
            view.DataContext = new clsVerrichtingVM(verrichting);
            return view;
        }
        #endregion

        #region Tabs
        /// <summary>
        /// Enables, shows and selects the tab and switches to tab mode: the transaction area hides,
        /// and its radio button is cleared so that checking it again reloads the list.
        /// </summary>
        public void ToonTab(TabItem tab)
        {
            tab.Visibility = Visibility.Visible;
            tab.IsEnabled = true;
            tab.IsSelected = true;
            tabVenster.Visibility = Visibility.Visible;
            stckVerrichtingen.Visibility = Visibility.Collapsed;
            rdbNietVerrekend.IsChecked = false;
            grdUserControls.Children.Clear();
        }

        /// <summary>
        /// The close of a tab's view model: the tab is disabled before searching, so ZoekEnabled
        /// cannot pick this same tab again. The last open tab is deselected too, so that its view
        /// unloads and is loaded again when the menu opens it.
        /// </summary>
        public void SluitTab(TabItem tab)
        {
            tab.IsEnabled = false;
            if (tab.IsSelected)
                ZoekEnabled();
            tab.IsSelected = false;
            tab.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Selects the first enabled tab in the fixed order below. If none is enabled, the tab area
        /// is hidden and the transactions panels are shown with the unsettled option checked.
        /// </summary>
        public void ZoekEnabled()
        {
            tabVenster.Visibility = Visibility.Visible;

            if (tabCat.IsEnabled)
            {
                tabCat.IsSelected = true;
                return;
            }

            if (tabSubCat.IsEnabled)
            {
                tabSubCat.IsSelected = true;
                return;
            }

            if (tabLinkCatSubCat.IsEnabled)
            {
                tabLinkCatSubCat.IsSelected = true;
                return;
            }

            if (tabRek.IsEnabled)
            {
                tabRek.IsSelected = true;
                return;
            }

            if (tabTypeRek.IsEnabled)
            {
                tabTypeRek.IsSelected = true;
                return;
            }

            if (tabVerrekend.IsEnabled)
            {
                tabVerrekend.IsSelected = true;
                return;
            }

            if (tabSaldos.IsEnabled)
            {
                tabSaldos.IsSelected = true;
                return;
            }

            if (tabSaldosMa.IsEnabled)
            {
                tabSaldosMa.IsSelected = true;
                return;
            }

            if (tabSaldosAlgemeen.IsEnabled)
            {
                tabSaldosAlgemeen.IsSelected = true;
                return;
            }


            if (tabSaldosAlgemeenDTG.IsEnabled)
            {
                tabSaldosAlgemeenDTG.IsSelected = true;
                return;
            }

            if (tabDom.IsEnabled)
            {
                tabDom.IsSelected = true;
                return;
            }

            stkNieuweVerrichtingen.Visibility = Visibility.Visible;
            stckVerrichtingen.Visibility = Visibility.Visible;
            tabVenster.Visibility = Visibility.Collapsed;
            rdbNietVerrekend.IsChecked = true;
        }
        #endregion

        /// <summary>
        /// BELANGRIJK: hier vangen we de events op van de kontrollen die niet op MVVM zijn gebaseerd.
        /// Voorbeeld eerst ivm het ingeven van een bedrag in de tbx van de verrichtingen
        /// Roepen de functie aan die het ingeven in de tbx verzorgt
        /// </summary>
        private void TxtBedrag_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var modelitem = this.DataContext as Bank_Common.clsCommonModelPropertiesBase;
            // Input is filtered only when the DataContext derives from
            // clsCommonModelPropertiesBase. Otherwise the text passes through unfiltered.
            if (modelitem != null)
            {
                CommonUI.CommonUIHelpers.Execute_txtPreviewTextInput(e);
            }
        }
    }
}
