// Stand-in for the Windows API Code Pack's folder dialog, which no registry here serves and which
// needs the Windows shell. Only the members that axCD calls; the picking is handed on to Windows
// Forms' FolderBrowserDialog. The properties that it has no use for are only kept.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { Ok, Cancel }

    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }
        public string InitialDirectory { get; set; }
        public string Title { get; set; }
        public bool RestoreDirectory { get; set; }
        public bool EnsurePathExists { get; set; }
        public Guid CookieIdentifier { get; set; }
        public bool AddToMostRecentlyUsedList { get; set; }
        public bool EnsureValidNames { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = InitialDirectory;
                dialog.Description = Title;
                if (dialog.ShowDialog(Control.FromHandle(ownerWindowHandle)) != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }

        public void Dispose()
        {
        }
    }
}
