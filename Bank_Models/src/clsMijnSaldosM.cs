/*
 * Plain data holder for an account ID, its description and a NieuwSaldo value kept as a string,
 * with no notifications or validation.
 */
namespace Bank_Models
{
    public class clsMijnSaldosM
    {
        private int _RekID;
        public int RekID
        {
            get { return _RekID; }
            set { _RekID = value; }
        }

        private string _RekOmschr;
        public string RekOmschr
        {
            get { return _RekOmschr; }
            set { _RekOmschr = value; }

        }

        private string _NieuwSaldo;
        public string NieuwSaldo
        {
            get { return _NieuwSaldo; }
            set { _NieuwSaldo = value; }
        }


        #region "Overrides"

        public override string ToString()
        {
            // Example: RekID 3, RekOmschr "Zicht" and NieuwSaldo "120,50" give "3", a tab, then
            // "Zicht : 120,50".
            return $"{RekID}\t{RekOmschr} : {NieuwSaldo}";
        }

        #endregion "Overrides"
    }
}
