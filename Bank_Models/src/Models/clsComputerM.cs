/*
 * Bindable model for a computer name, a server and a person ID, built on the shared model base for
 * change notification, dirty tracking and error reporting. Each setter raises OnPropertyChanged
 * with its own property name. ToString joins name and server as "name : server", and the
 * IDataErrorInfo indexer reports no error for any column.
 */
using Bank_Common;
using System;
using System.ComponentModel;

namespace Bank_Models.Models
{
    public class clsComputerM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private Int32 _ID;
        #region "Properties"
        private String _ComputerNaam;
        private String _Server;
        private Int32 _PersoonID;


        public Int32 ID
        {
            get { return this._ID; }
            set
            {
                this._ID = value;
                // Changing the ID only notifies; it never sets IsDirty.
                OnPropertyChanged("ID");
            }
        }
        public String ComputerNaam
        {
            get { return this._ComputerNaam; }
            set
            {
                // IsDirty is raised only when a non-null name is replaced by a different value, so
                // the first assignment from null leaves it untouched; nothing here ever clears it.
                if (_ComputerNaam != value && _ComputerNaam != null) { IsDirty = true; }
                _ComputerNaam = value;
                OnPropertyChanged("ComputerNaam");
            }
        }
        public String Server
        {
            get { return this._Server; }
            set
            {
                if (_Server != value && _Server != null) { IsDirty = true; }
                _Server = value;
                OnPropertyChanged("Server");
            }
        }
        public Int32 PersoonID
        {
            get { return this._PersoonID; }
            set
            {
                // Zero counts as unset here, so the first non-zero PersoonID does not mark the
                // model dirty, while a later change from 4 to 7 does.
                if (_PersoonID != value && _PersoonID != 0) { IsDirty = true; }
                _PersoonID = value;
                OnPropertyChanged("PersoonID");
            }
        }


        public override String ToString()
        {
            return this.ComputerNaam + " : " + this.Server;
        }
        #endregion

        #region "IDataError"
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }

        public string this[string columnName]
        {
            get { return null; }
        }
        #endregion
    }
}
