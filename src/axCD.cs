/*
 * Lets the user pick a folder through the Windows API Code Pack common dialog in folder-picker
 * mode, reporting the chosen path and whether the user confirmed through two out parameters.
 */
using System;

using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;


namespace calvabex.net35
{
    class axCD
    {
        public static void NewFolderBrowserDialog(
            IWin32Window hwnd_,
            string currFolder_,
            out string newFolder_, out bool resultOK_,
            string title_, bool isNetworkBrowser_,
            Guid NewFolderBrowserDialog_guid)
        {
            // Outputs are set before the dialog opens, so a cancelled dialog leaves the path null
            // and the flag false.
            newFolder_ = null;
            resultOK_ = false;

            CommonOpenFileDialog dlg = new CommonOpenFileDialog();
            if (dlg != null)
            {
                dlg.IsFolderPicker = true;
                dlg.InitialDirectory = System.Environment.GetFolderPath(
                    (true == isNetworkBrowser_) ?
                    System.Environment.SpecialFolder.Desktop :
                    System.Environment.SpecialFolder.MyComputer);
                // An existing current folder replaces the desktop or computer default start
                // location.
                if ((!string.IsNullOrEmpty(currFolder_)) &&
                    (System.IO.Directory.Exists(currFolder_)))
                    dlg.InitialDirectory = currFolder_;
                dlg.Title =
                    title_;
                // restore last used folder path
                dlg.RestoreDirectory = true;
                dlg.EnsurePathExists = true;
                // The GUID keys the state the dialog persists between uses, so separate GUIDs keep
                // separate remembered locations.
                dlg.CookieIdentifier =
                    NewFolderBrowserDialog_guid;
                dlg.AddToMostRecentlyUsedList = true;
                dlg.EnsureValidNames = true;
                // A null owner becomes IntPtr.Zero, showing the dialog without an owner window.
                if (CommonFileDialogResult.Ok ==
                    dlg.ShowDialog(((null != hwnd_) ? hwnd_.Handle : IntPtr.Zero)))
                {
                    resultOK_ = true;
                    newFolder_ = dlg.FileName;
                }
                dlg.Dispose(); dlg = null;
            }
        }
    }
}
