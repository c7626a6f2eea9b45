using System.ComponentModel;
using System.Runtime.CompilerServices;
#if WINDOWS
using System.Windows;
#endif

namespace Bank_Common
{
    /// <summary>
    /// Basis van alle modellen en view models: meldt wijzigingen, houdt de ongeldige velden bij in
    /// ErrorList en de toestand van het scherm (selectie, alleen-lezen, zichtbaarheid).
    /// </summary>
    public class clsCommonModelPropertiesBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Validatie

        /// <summary>
        /// De namen van de velden die de validatie van het model nu afkeurt, elk één keer.
        /// </summary>
        public List<string> ErrorList { get; } = new List<string>();

        /// <summary>
        /// Null zolang ErrorList leeg is; anders de afgekeurde velden.
        /// </summary>
        public string Error => ErrorList.Count == 0 ? null : string.Join(", ", ErrorList);

        private string _ErrorMessage;
        public string ErrorMessage
        {
            get => _ErrorMessage;
            set { _ErrorMessage = value; OnPropertyChanged(); }
        }

        #endregion

        #region Status

        private bool _IsDirty;
        public bool IsDirty
        {
            get => _IsDirty;
            set { _IsDirty = value; OnPropertyChanged(); }
        }

        private int _MijnSelectedIndex;
        public int MijnSelectedIndex
        {
            get => _MijnSelectedIndex;
            set { _MijnSelectedIndex = value; OnPropertyChanged(); }
        }

        private int _Geselecteerd;
        public int Geselecteerd
        {
            get => _Geselecteerd;
            set { _Geselecteerd = value; OnPropertyChanged(); }
        }

        private bool _StatusReadOnly;
        public bool StatusReadOnly
        {
            get => _StatusReadOnly;
            set { _StatusReadOnly = value; OnPropertyChanged(); }
        }

        private bool _CapslockOn;
        public bool CapslockOn
        {
            get => _CapslockOn;
            set { _CapslockOn = value; OnPropertyChanged(); }
        }

#if WINDOWS
        private Visibility _MijnVisibility;
        public Visibility MijnVisibility
        {
            get => _MijnVisibility;
            set { _MijnVisibility = value; OnPropertyChanged(); }
        }
#endif

        #endregion
    }
}
