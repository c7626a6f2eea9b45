// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: the folder picker the program uses, handing on
// to WPF's own Microsoft.Win32.OpenFolderDialog. Only the members the program calls are here.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog
    {
        /// <summary>
        /// The program sets this to true: the dialog picks a folder.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>
        /// The chosen folder after Ok.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            if (dialog.ShowDialog() != true)
                return CommonFileDialogResult.Cancel;
            FileName = dialog.FolderName;
            return CommonFileDialogResult.Ok;
        }
    }
}
