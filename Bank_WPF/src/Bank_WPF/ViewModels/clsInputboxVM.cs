/*
 * Keeps CapslockOn in step with the Caps Lock key while winInputBox is shown. The key state is
 * read again on load, after rendering, on focus of the input and on key release from either of two
 * key-up commands. The rendered handler also moves focus to txtInput. Preview text input is passed
 * on to CommonUIHelpers. The window itself is looked up once, in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Input;

using System.Linq;
using Bank_Common;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels
{
    public class clsInputboxVM : clsCommonModelPropertiesBase
    {
        #region CommandDefinitions
        public ICommand cmdLoaded { get; set; }

        public ICommand Window_ContentRendered { get; set; }
        public ICommand cmdKeyUp { get; set; }

        /// <summary>
        /// Does the same as cmdKeyUp, so either binding refreshes the flag.
        /// </summary>
        public ICommand cmdKeyUppwb { get; set; }
        public ICommand txtInput_GotFocus { get; set; }
        public ICommand txtPreviewTextInput { get; set; }
        #endregion

        winInputBox instInput { get; set; }

        public clsInputboxVM()
        {
            cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
            cmdKeyUp = new clsCustomCommand(Execute_cmdKeyUp, CanExecute_cmdKeyUp);
            cmdKeyUppwb = new clsCustomCommand(Execute_cmdKeyUppwb, CanExecute_cmdKeyUppwb);
            txtInput_GotFocus = new clsCustomCommand(Execute_txtInput_GotFocus, CanExecute_txtInput_GotFocus);
            Window_ContentRendered = new clsCustomCommand(Execute_Window_ContentRendered, CanExecute_Window_ContentRendered);
            txtPreviewTextInput = new clsCustomCommand(Execute_txtPreviewTextInput, CanExecute_txtPreviewTextInput);
            // Null when no winInputBox is open, which the rendered handler allows for with ?.;
            // more than one open window makes SingleOrDefault throw.
            instInput = App.Current.Windows.OfType<winInputBox>().SingleOrDefault();
        }

        #region CanExecuteFunctions

        private bool CanExecute_cmdLoaded(object obj)
        {
            return true;
        }
        private void Execute_cmdLoaded(object obj)
        {
            // Convert.ToBoolean treats any non-zero KeyStates as true, so the flag is set when
            // Caps Lock is toggled on or is being held down.
            CapslockOn = Convert.ToBoolean(Keyboard.GetKeyStates(Key.CapsLock));
        }
        private bool CanExecute_Window_ContentRendered(object obj)
        {
            return true;
        }

        private void Execute_Window_ContentRendered(object obj)
        {
            // Once the box is drawn the cursor goes to the input, so typing can start at once.
            instInput?.txtInput.Focus();
            CapslockOn = Convert.ToBoolean(Keyboard.GetKeyStates(Key.CapsLock));
        }

        private bool CanExecute_cmdKeyUp(object obj)
        {
            return true;
        }
        private void Execute_cmdKeyUp(object obj)
        {
            CapslockOn = Convert.ToBoolean(Keyboard.GetKeyStates(Key.CapsLock));
        }
        
        private bool CanExecute_cmdKeyUppwb(object obj)
        {
            return true;
        }
        private void Execute_cmdKeyUppwb(object obj)
        {
            CapslockOn = Convert.ToBoolean(Keyboard.GetKeyStates(Key.CapsLock));
        }
        private bool CanExecute_txtPreviewTextInput(object obj)
        {
            return true;
        }

        private void Execute_txtPreviewTextInput(object obj)
        {
            // The argument is handed over unchanged; any filtering of the typed text happens in
            // that helper.
            CommonUI.CommonUIHelpers.Execute_txtPreviewTextInput(obj);
        }

        private bool CanExecute_txtInput_GotFocus(object obj)
        {
            return true;
        }
        private void Execute_txtInput_GotFocus(object obj)
        {
            // Reading on focus also picks up a toggle made while another window had focus, when no
            // key-up reached this one.
            CapslockOn = Convert.ToBoolean(Keyboard.GetKeyStates(Key.CapsLock));
        }
        #endregion
    }
}
