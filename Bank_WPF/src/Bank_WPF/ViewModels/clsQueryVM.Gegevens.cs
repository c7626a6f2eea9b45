/*
 * Part of clsQueryVM that fills the lookup collections from the data services and runs a typed SQL
 * query into the results grid. Each Load method replaces its collection with a new one built from
 * the matching service's GetAll. LoadSubCatByCatData needs the link and subcategory collections to
 * be loaded first. QueryUitvoeren sends the query text with the parameters from QueryParameters,
 * fills a new DataTable in DT and binds it to grdQuery on instQ.
 */
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bank_WPF.ViewModels
{
    partial class clsQueryVM : clsCommonModelPropertiesBase
    {
        private void LoadSubCatByCatData(int CatID)
        {
            // Built anew on every call, so subcategories of a previously chosen category don't
            // linger.
            MijnFilterdSubCatCollectie = new ObservableCollection<clsSubCatM>();

            // A subcategory is taken when a link joins it to CatID. For example, links (1,10),
            // (1,11) and (2,10) with CatID 1 give subcategories 10 and 11. With chkSubCatRev
            // unchecked, inactive ones are dropped, so if 11 has Actief false only 10 remains. A
            // pair listed twice among the links adds its subcategory twice.
            foreach (var link in MijnLinkCollectie)
            {
                if (link.CatID == CatID)
                {
                    foreach (var subCat in MijnSubCatCollectie)
                    {
                        if (subCat.SubCatID == link.SubCatID)
                        {
                            if (instQ.chkSubCatRev.IsChecked == true)
                            {
                                MijnFilterdSubCatCollectie.Add(subCat);
                            }
                            else
                            {
                                if (subCat.Actief == true)
                                {
                                    MijnFilterdSubCatCollectie.Add(subCat);
                                }
                            }
                        }
                    }
                }
            }

            // The sorted copy is kept alongside the unsorted collection; both hold the same
            // entries, and the copy orders them by SubCatOmschr.
            MijnFilterdSubCatCollectieSorted = new ObservableCollection<clsSubCatM>(MijnFilterdSubCatCollectie.OrderBy(s => s.SubCatOmschr));
        }


        private void LoadRekData()
        {
            MijnRekCollectie = new ObservableCollection<clsRekM>(MijnRekService.GetAll());

            // A second, separate collection holding the same accounts, so entries can be added to
            // or removed from it without touching MijnRekCollectie.
            MijnExclusieveRekCollectie = new ObservableCollection<clsRekM>();

            foreach (var item in MijnRekCollectie)
            {
                MijnExclusieveRekCollectie.Add(item);
            }
        }


        private void LoadTypeRekData()
        {
            MijnTypeRekCollectie = new ObservableCollection<clsTypeRekM>(MijnTypeRekService.GetAll());
        }


        private void LoadVerrichtingTypeData()
        {
            MijnVerrichtingTypeCollectie = new ObservableCollection<clsVerrichtingTypeM>(MijnVerrichtingTypeService.GetAll());
        }


        private void LoadLinkData()
        {
            MijnLinkCollectie = new ObservableCollection<clsLinkCatSubCatM>(MijnLinkService.GetAll());
        }


        private void QueryUitvoeren(string query)
        {
            // The wait cursor stays until the grid is bound below.
            Mouse.OverrideCursor = Cursors.Wait;

            using (SqlConnection myConnection = new SqlConnection(DAC.MyConnectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand(query, myConnection))
                {
                    using (SqlDataAdapter SqlDa = new SqlDataAdapter(sqlCommand))
                    {
                        try
                        {
                            sqlCommand.CommandType = CommandType.Text;
                            sqlCommand.Parameters.AddRange(QueryParameters(query));
                            // The new table is created before Fill, so when the query fails the
                            // grid is bound to this empty or partly filled table rather than to
                            // the previous result.
                            DT = new DataTable();
                            SqlDa.Fill(DT);
                        }
                        catch (SqlException sqlex)
                        {
                            // On one named workstation the full exception text, stack trace
                            // included, is shown; everywhere else only the message is shown.
                            if (Environment.MachineName.ToUpper() == "DEVWORKSTATION01")
                            {
                                MessageBox.Show(sqlex.ToString() + "\n\nGeef een correcte Query in!", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                            }
                            else
                            {
                                MessageBox.Show(sqlex.Message + "\n\nGeef een correcte Query in!", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        }
                    }
                }
            }

            instQ.grdQuery.ItemsSource = DT.DefaultView;

            Mouse.OverrideCursor = Cursors.Arrow;
        }
    }
}
