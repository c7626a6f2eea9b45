/*
 * Plain holder pairing an input string with an integer choice, with no change notification or
 * validation.
 */
namespace Bank_Models
{
    public class clsInput
    {
        private string _Input;
        public string Input
        {
            get { return _Input; }
            set { _Input = value; }
        }

        private int _Keuze;
        public int Keuze
        {
            get { return _Keuze; }
            set { _Keuze = value; }
        }


    }
}
