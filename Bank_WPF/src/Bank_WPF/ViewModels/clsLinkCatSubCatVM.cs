/*
 * View model for the screen that links categories to subcategories. It reads links, categories and
 * subcategories through three data services. When a category is chosen, LoadKoppeling sorts the
 * subcategories into linked, not-linked and inactive lists for the view. Commands built in the
 * constructor drive the screen. The Loaded command stores the view in instLink, and LoadKoppeling
 * and OpslaanCommando read controls from it, so it has to run before a category is chosen. Saving
 * inserts one link, reloads all links and replays the category selection so every list is rebuilt.
 * Closing hides and disables the tab on the main window.
 */
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Bank_WPF.ViewModels
{
    public partial class clsLinkCatSubCatVM : clsCommonModelPropertiesBase
    {
        /// <summary>
        /// Reads and inserts the link rows; the other two services only read categories and
        /// subcategories.
        /// </summary>
        private readonly clsLinkCatSubCatDataService MijnService;
        private readonly clsCatDataService MijnCatService;
        private readonly clsSubCatDataService MijnSubCatService;

        /// <summary>
        /// Links and categories are loaded at once so the category combo has data. Subcategories
        /// are loaded later, by the Loaded command or by LoadKoppeling.
        /// </summary>
        public clsLinkCatSubCatVM()
        {
            this.MijnService = new clsLinkCatSubCatDataService();
            this.MijnCatService = new clsCatDataService();
            this.MijnSubCatService = new clsSubCatDataService();
            cmdCancel = new clsCustomCommand(Execute_CancelCommand, CanExecute_CancelCommand);
            cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
            cmdEdit = new clsCustomCommand(Execute_EditCommand, CanExecute_EditCommand);
            cmdNew = new clsCustomCommand(Execute_NewCommand, CanExecute_NewCommand);
            cmdSave = new clsCustomCommand(Execute_SaveCommand, CanExecute_SaveCommand);
            cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
            cmdcboCatSelectionChanged = new clsCustomCommand(Execute_cmdcboCatSelectionChanged, CanExecute_cmdcboCatSelectionChanged);
            cmdSelectionChangedInfo = new clsCustomCommand(Execute_cmdSelectionChangedInfo, CanExecute_cmdSelectionChangedInfo);
            cmdcboNietGekoppeldSelectionChanged = new clsCustomCommand(Execute_cmdcboNietGekoppeldSelectionChanged, CanExecute_cmdcboNietGekoppeldSelectionChanged);
            chkAlle_Click = new clsCustomCommand(Execute_chkAlle_Click, CanExecute_chkAlle_Click);
            LoadData();
            LoadCatData();
            // SingleOrDefault gives null when no MainWindow is open and throws when more than one
            // is open; Close and ZoekEnabled use instMW without a null check.
            this.instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
        }

        #region properties
        public ICommand cmdEdit { get; set; }
        public ICommand cmdSave { get; set; }
        public ICommand cmdNew { get; set; }
        public ICommand cmdClose { get; set; }
        public ICommand cmdCancel { get; set; }

        public ICommand cmdLoaded { get; set; }
        public ICommand cmdcboCatSelectionChanged { get; set; }
        public ICommand cmdSelectionChangedInfo { get; set; }
        public ICommand cmdcboNietGekoppeldSelectionChanged { get; set; }
        public ICommand chkAlle_Click { get; set; }

        /// <summary>
        /// Set only by the Loaded command. LoadKoppeling reads chkAlle from it and OpslaanCommando
        /// reads cboCat, so both throw while it is still null.
        /// </summary>
        private LinkCatSubCatV _instLink;

        public LinkCatSubCatV instLink
        {
            get => _instLink;
            set => _instLink = value;
        }

        /// <summary>
        /// Every link row as the service returns it. LoadData replaces the whole collection after
        /// each insert instead of adding the new row.
        /// </summary>
        private ObservableCollection<clsLinkCatSubCatM> _MijnCollectie;

        public ObservableCollection<clsLinkCatSubCatM> MijnCollectie
        {
            get { return _MijnCollectie; }
            set
            {
                _MijnCollectie = value;
                OnPropertyChanged("MijnCollectie");
            }
        }

        private ObservableCollection<clsLinkCatSubCatM> _IsGelinkt;

        public ObservableCollection<clsLinkCatSubCatM> IsGelinkt
        {
            get { return _IsGelinkt; }
            set
            {
                _IsGelinkt = value;
                OnPropertyChanged("IsGelinkt");
            }
        }

        private ObservableCollection<clsCatM> _MijnCatCollectie;

        public ObservableCollection<clsCatM> MijnCatCollectie
        {
            get { return _MijnCatCollectie; }
            set
            {
                _MijnCatCollectie = value;
                OnPropertyChanged("MijnCatCollectie");
            }
        }

        private ObservableCollection<clsSubCatM> _MijnSubCatCollectie;
        public ObservableCollection<clsSubCatM> MijnSubCatCollectie
        {
            get { return _MijnSubCatCollectie; }
            set
            {
                _MijnSubCatCollectie = value;
                OnPropertyChanged("MijnSubCatCollectie");
            }
        }

        private ObservableCollection<clsSubCatM> _MijnSubCatByCatCollectie;
        public ObservableCollection<clsSubCatM> MijnSubCatByCatCollectie
        {
            get { return _MijnSubCatByCatCollectie; }
            set
            {
                _MijnSubCatByCatCollectie = value;
                OnPropertyChanged("MijnSubCatByCatCollectie");
            }
        }

        /// <summary>
        /// Subcategories offered for linking: the active ones, plus the inactive ones when chkAlle
        /// is checked, minus those already linked to the chosen category.
        /// </summary>
        private ObservableCollection<clsSubCatM> _MijnNietGekoppeldeSubCatCollectie;

        public ObservableCollection<clsSubCatM> MijnNietGekoppeldeSubCatCollectie
        {
            get { return _MijnNietGekoppeldeSubCatCollectie; }
            set
            {
                _MijnNietGekoppeldeSubCatCollectie = value;
                OnPropertyChanged("MijnNietGekoppeldeSubCatCollectie");
            }
        }

        /// <summary>
        /// Subcategories linked to the chosen category, with inactive ones removed unless chkAlle
        /// is checked.
        /// </summary>
        private ObservableCollection<clsSubCatM> _MijnGekoppeldeSubCatCollectie;

        public ObservableCollection<clsSubCatM> MijnGekoppeldeSubCatCollectie
        {
            get { return _MijnGekoppeldeSubCatCollectie; }
            set
            {
                _MijnGekoppeldeSubCatCollectie = value;
                OnPropertyChanged("MijnGekoppeldeSubCatCollectie");
            }
        }

        /// <summary>
        /// Ordered copy of the linked list, rebuilt at the end of LoadKoppeling and read by the
        /// info list handler for lstGekoppeld.
        /// </summary>
        private ObservableCollection<clsSubCatM> _MijnGekoppeldeSubCatCollectieSorted;

        public ObservableCollection<clsSubCatM> MijnGekoppeldeSubCatCollectieSorted
        {
            get { return _MijnGekoppeldeSubCatCollectieSorted; }
            set
            {
                _MijnGekoppeldeSubCatCollectieSorted = value;
                OnPropertyChanged("MijnGekoppeldeSubCatCollectieSorted");
            }
        }

        /// <summary>
        /// Every subcategory linked to the chosen category, whatever its Actief flag. LoadKoppeling
        /// walks it to decide which entries to drop from the displayed list.
        /// </summary>
        private ObservableCollection<clsSubCatM> _MijnGekoppelde;

        public ObservableCollection<clsSubCatM> MijnGekoppelde
        {
            get { return _MijnGekoppelde; }
            set
            {
                _MijnGekoppelde = value;
                OnPropertyChanged("MijnGekoppelde");
            }
        }

        /// <summary>
        /// Inactive subcategories, filled whatever the state of chkAlle.
        /// </summary>
        private ObservableCollection<clsSubCatM> _MijnNietActieveCollectie;

        public ObservableCollection<clsSubCatM> MijnNietActieveCollectie
        {
            get { return _MijnNietActieveCollectie; }
            set
            {
                _MijnNietActieveCollectie = value;
                OnPropertyChanged("MijnNietActieveCollectie");
            }
        }

        /// <summary>
        /// The link being inserted by OpslaanCommando.
        /// </summary>
        private clsLinkCatSubCatM _MijnSelectedItem;

        public clsLinkCatSubCatM MijnSelectedItem
        {
            get { return _MijnSelectedItem; }
            set
            {
                _MijnSelectedItem = value;
                OnPropertyChanged("MijnSelectedItem");
            }
        }

        private clsCatM _MijnSelectedCat;

        public clsCatM MijnSelectedCat
        {
            get { return _MijnSelectedCat; }
            set
            {
                _MijnSelectedCat = value;
                OnPropertyChanged("MijnSelectedCat");
            }
        }

        private clsSubCatM _MijnSelectedSubCat;

        public clsSubCatM MijnSelectedSubCat
        {
            get { return _MijnSelectedSubCat; }
            set
            {
                _MijnSelectedSubCat = value;
                OnPropertyChanged("MijnSelectedSubCat");
            }
        }

        /// <summary>
        /// Set to the inserted link after a successful insert; its CatID selects the category again
        /// in the combo.
        /// </summary>
        private clsLinkCatSubCatM _Item;

        public clsLinkCatSubCatM Item
        {
            get { return _Item; }
            set
            {
                _Item = value;
                OnPropertyChanged("Item");
            }
        }

        private MainWindow _instMW;

        public MainWindow instMW
        {
            get { return _instMW; }
            set => _instMW = value;
        }

        #endregion properties

        #region extra methoden
        private void LoadData()
        {
            MijnCollectie = new ObservableCollection<clsLinkCatSubCatM>(this.MijnService.GetAll());
        }
        private void LoadCatData()
        {
            MijnCatCollectie = new ObservableCollection<clsCatM>(this.MijnCatService.GetAll());
        }

        private void LoadSubCatData()
        {
            MijnSubCatCollectie = new ObservableCollection<clsSubCatM>(this.MijnSubCatService.GetAll());
        }

        /// <summary>
        /// Rebuilds every per-category list from scratch, and does nothing while no category is
        /// chosen. Example: subcategories A (active), B (inactive) and C (active), with the
        /// category linked to B and C and chkAlle unchecked. Inactive becomes [B] and not-linked
        /// becomes [A, C]. The link pass turns not-linked into [A] and linked into [B, C]. The
        /// cleanup pass then drops B, so linked is [C].
        /// </summary>
        private void LoadKoppeling()
        {
            if (MijnSelectedCat != null)
            {
                LoadSubCatData();
                MijnGekoppeldeSubCatCollectie = new ObservableCollection<clsSubCatM>();
                MijnNietGekoppeldeSubCatCollectie = new ObservableCollection<clsSubCatM>();
                MijnGekoppelde = new ObservableCollection<clsSubCatM>();
                MijnNietActieveCollectie = new ObservableCollection<clsSubCatM>();



                foreach (clsSubCatM item in MijnSubCatCollectie)
                {
                    if (item.Actief == false)
                    {
                        MijnNietActieveCollectie.Add(item);
                        // IsChecked is a nullable bool, so an indeterminate box counts as
                        // unchecked here.
                        if(instLink.chkAlle.IsChecked == true)
                        MijnNietGekoppeldeSubCatCollectie.Add(item);

                    }
                    else
                    {
                        MijnNietGekoppeldeSubCatCollectie.Add(item);
                    }

                }


                foreach (clsLinkCatSubCatM item in MijnCollectie)
                {
                    if (item.CatID == MijnSelectedCat.CatID)
                    {
                        // Each link calls GetById three times. Remove takes an entry out only when
                        // the returned object compares equal to the one loaded by GetAll.
                        MijnGekoppeldeSubCatCollectie.Add(MijnSubCatService.GetById(item.SubCatID));
                        MijnGekoppelde.Add(MijnSubCatService.GetById(item.SubCatID));
                        MijnNietGekoppeldeSubCatCollectie.Remove(MijnSubCatService.GetById(item.SubCatID));
                    }
                }

                // als checkbox niet aangeklikt voor alle subcategorien moeten
                // de niet actieve eruit gekuist worden    
                foreach (clsSubCatM item in MijnGekoppelde)
                {
                    if (item.Actief == false)
                    {
                        // Compared with false, so an indeterminate box keeps the inactive entries.
                        if (instLink.chkAlle.IsChecked == false)

                            MijnGekoppeldeSubCatCollectie.Remove(item);
                    }
                }


                // A new collection is assigned, not a resorted one, so the property raises its
                // change notification.
                MijnGekoppeldeSubCatCollectieSorted = new ObservableCollection<clsSubCatM>(MijnGekoppeldeSubCatCollectie.OrderBy(s => s.SubCatOmschr));




            }

        }
        /// <summary>
        /// Negative IDs do nothing and show no message, while zero passes the check. On success it
        /// reloads all links, selects the category again, flags Common.StatusDatabaseGewijzigd and
        /// confirms. On failure it shows the error message kept on the model.
        /// </summary>
        private void OpslaanCommando(int CatID, int SubCatID)
        {
            if (CatID >= 0 && SubCatID >= 0)
            {
                clsLinkCatSubCatM nieuweLink = new clsLinkCatSubCatM { CatID = 0, SubCatID = 0 };

                MijnSelectedItem = nieuweLink;
                MijnSelectedItem.CatID = CatID;
                MijnSelectedItem.SubCatID = SubCatID;

                bool OK = MijnService.Insert(MijnSelectedItem);

                if (OK)
                {
                    Item = MijnSelectedItem;
                    LoadData();
                    // The combo is passed to the selection handler, which reloads only when
                    // SelectedIndex is 0 or more, so this value has to match an item in the combo.
                    instLink.cboCat.SelectedValue = Item.CatID;
                    Execute_cmdcboCatSelectionChanged(instLink.cboCat);
                    Common.StatusDatabaseGewijzigd = true;
                    MessageBox.Show("Opslag geslaagd", "Opslag", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.OK);
                }

            }
        }

        /// <summary>
        /// Selects the first enabled tab, or goes back to the transactions; the main window holds the
        /// search.
        /// </summary>
        public void ZoekEnabled()
        {
            instMW.ZoekEnabled();
        }

        #endregion extra methoden



        #region cmdCloseCommand
        private bool CanExecute_CloseCommand(object obj)
        {
            return true;
        }

        private void Execute_CloseCommand(object obj)
        {
            // The tab is disabled before ZoekEnabled looks for the first enabled tab, so this tab
            // cannot be picked again.
            instMW.tabLinkCatSubCat.IsEnabled = false;

            if (instMW.tabLinkCatSubCat.IsSelected)
                ZoekEnabled();

            // The lists only exist once LoadKoppeling has run for a chosen category; before that
            // they are null.
            if (MijnSelectedCat != null)
            {
                MijnGekoppeldeSubCatCollectie.Clear();
                MijnNietGekoppeldeSubCatCollectie.Clear();
                MijnGekoppelde.Clear();
                MijnNietActieveCollectie.Clear();
                MijnGekoppeldeSubCatCollectieSorted.Clear();
            }

            MijnSelectedCat = null;
            instMW.tabLinkCatSubCat.Visibility = Visibility.Collapsed;
        }
        #endregion cmdCloseCommand
        #region cmdCancel, cmdEdit, cmdNew, cmdSave
        private bool CanExecute_CancelCommand(object obj)
        {
            return MijnSelectedCat != null;
        }

        /// <summary>
        /// Drops the chosen category and subcategory; the lists are filled again by the next choice.
        /// </summary>
        private void Execute_CancelCommand(object obj)
        {
            MijnSelectedSubCat = null;
            MijnSelectedCat = null;
            instLink.cboCat.SelectedIndex = -1;
        }

        /// <summary>
        /// A link is only a pair of keys: it is added, never changed.
        /// </summary>
        private bool CanExecute_EditCommand(object obj)
        {
            return false;
        }

        private void Execute_EditCommand(object obj)
        {
        }

        private bool CanExecute_NewCommand(object obj)
        {
            return MijnSelectedCat != null;
        }

        /// <summary>
        /// A new link starts from the list of subcategories not yet linked to the category.
        /// </summary>
        private void Execute_NewCommand(object obj)
        {
            // Opening the drop-down is all that happens here. The link is made by the handler for
            // that combo once a subcategory is picked.
            instLink.cboNietGekoppeld.IsDropDownOpen = true;
        }

        private bool CanExecute_SaveCommand(object obj)
        {
            return MijnSelectedCat != null && MijnSelectedSubCat != null;
        }

        private void Execute_SaveCommand(object obj)
        {
            // CanExecute_SaveCommand makes sure both selections are set before this dereferences
            // them.
            OpslaanCommando(MijnSelectedCat.CatID, MijnSelectedSubCat.SubCatID);
        }
        #endregion

        #region CmdcboCatSelectionChanged
        private bool CanExecute_cmdcboCatSelectionChanged(object obj)
        {
            return true;
        }

        /// <summary>
        /// With a combo it reloads only while an item is selected, so a combo reset to -1 is
        /// ignored. Any other argument, such as the null passed after a link is made, reloads
        /// whenever a category is set. Either way LoadKoppeling reads MijnSelectedCat, not the
        /// combo.
        /// </summary>
        private void Execute_cmdcboCatSelectionChanged(object obj)
        {
            if (obj is ComboBox cbo)
            {
                if (cbo.SelectedIndex >= 0)
                {
                    LoadKoppeling();
                }
            }
            else if (MijnSelectedCat != null)
            {
                LoadKoppeling();
            }
        }

        #endregion CmdcboCatSelectionChanged
        #region cmdSelectionChangedInfo
        private bool CanExecute_cmdSelectionChangedInfo(object obj)
        {
            if (MijnSelectedCat != null)
                return true;

            return false;
        }

        /// <summary>
        /// Both lists are for display only. A selected item is cleared at once, and a call that
        /// arrives with nothing selected shows the warning instead. A list with any other name
        /// leaves tempCollectie empty and assigns nothing back.
        /// </summary>
        private void Execute_cmdSelectionChangedInfo(object obj)
        {
            var lst = obj as ListBox;
            ObservableCollection<clsSubCatM> tempCollectie = new ObservableCollection<clsSubCatM>();
            if (lst != null)
            {

                if (lst.Name == "lstGekoppeld")
                {
                    tempCollectie = MijnGekoppeldeSubCatCollectieSorted;
                }
                else if (lst.Name == "lstNietActief")
                {
                    tempCollectie = MijnNietActieveCollectie;
                }


                if (lst.SelectedIndex != -1)
                {
                    if (lst.Name == "lstGekoppeld")
                    {
                        tempCollectie = MijnGekoppeldeSubCatCollectieSorted;
                    }
                    else if (lst.Name == "lstNietActief")
                    {
                        tempCollectie = MijnNietActieveCollectie;
                    }

                    lst.SelectedIndex = -1;
                }
                else
                {
                    MessageBox.Show("Geen selectie mogelijk in deze lijsten\n\nEnkel informatief",
                        "Geen selectie mogelijk",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }

                // The same collection is assigned back to its property, which raises its change
                // notification again.
                if (lst.Name == "lstGekoppeld")
                {
                    MijnGekoppeldeSubCatCollectieSorted = tempCollectie;
                }
                else if (lst.Name == "lstNietActief")
                {
                    MijnNietActieveCollectie = tempCollectie;
                }
            }
        }
        #endregion cmdSelectionChangedInfo
        #region cmdcboNietGekoppeldSelectionChanged
        private bool CanExecute_cmdcboNietGekoppeldSelectionChanged(object obj)
        {
            if (MijnSelectedCat != null)
                return true;

            return false;
        }

        /// <summary>
        /// Returns at once unless both a category and a subcategory are chosen.
        /// </summary>
        private void Execute_cmdcboNietGekoppeldSelectionChanged(object obj)
        {
            if (obj is ComboBox cbo)
            {
                if (MijnSelectedSubCat == null || MijnSelectedCat == null)
                {
                    return;
                }

                // OpslaanCommando triggers a reload, and the category is set to null after a link
                // is made, so it is kept here to be restored afterwards.
                clsCatM temp = this.MijnSelectedCat;

                // The work is deferred at Background priority so it runs after the combo has
                // finished its own selection change. The lambda reads the selections as they are
                // when it runs.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    cbo.Text = MijnSelectedSubCat.SubCatOmschr;

                    // The default button is No. On Yes the link is saved and the category is set
                    // to null, so the next block restores it.
                    if (MessageBox.Show($"Wil je SubCat: {MijnSelectedSubCat.SubCatOmschr} koppelen met {MijnSelectedCat.CatOmschr}?",
                        "Subcat koppelen",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        this.OpslaanCommando(MijnSelectedCat.CatID, MijnSelectedSubCat.SubCatID);
                        MijnSelectedCat = null;
                    }

                    // After a No answer the category is still set, so nothing reloads. After a Yes
                    // it is restored from temp, which raises two change notifications, and the
                    // null argument makes the handler reload through its non-combo branch.
                    if (MijnSelectedCat == null)
                    {
                        MijnSelectedCat = temp;
                        Execute_cmdcboCatSelectionChanged(null);
                    }

                    // Clears the combo so the same subcategory can be picked again.
                    cbo.SelectedIndex = -1;
                }), DispatcherPriority.Background);
            }
        }

        #endregion cmdcboNietGekoppeldSelectionChanged
        #region cmdLoaded
        private bool CanExecute_cmdLoaded(object obj)
        {
            return true;
        }

        /// <summary>
        /// Any argument that is not a LinkCatSubCatV is ignored. Categories are loaded again here,
        /// on top of the constructor's load.
        /// </summary>
        private void Execute_cmdLoaded(object obj)
        {
            var view = obj as LinkCatSubCatV;

            if (view != null)
            {
                instLink = view;

                LoadCatData();
                LoadSubCatData();
                instLink.cboNietGekoppeld.Width = 325;

            }
        }
        #endregion cmdLoaded
        #region chkAlle_Click
        private bool CanExecute_chkAlle_Click(object obj)
        {
            return true;
        }

        private void Execute_chkAlle_Click(object obj)
        {
            // Rebuilds the lists so inactive subcategories are added or dropped at once. It does
            // nothing while no category is chosen.
            LoadKoppeling();
        }
        #endregion chkAlle_Click
    }
}
