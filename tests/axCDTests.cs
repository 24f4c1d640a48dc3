/*
 * Checks the folder picker without a person at the screen. Pick starts a Windows Forms timer
 * before the blocking picker call, and the timer presses the open form's accept or cancel button.
 * The two tests check the accepted and the cancelled outcome.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace calvabex.net35.Tests
{
    public class axCDTests
    {
        // Runs the folder picker while a timer presses the open dialog's OK or Cancel button.
        static void Pick(string currFolder, bool accept, out string newFolder, out bool resultOK)
        {
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Ticks that come before any form is open just return, so the timer keeps
                    // polling until the dialog appears.
                    if (Application.OpenForms.Count == 0)
                        return;
                    // Stopping before the click means the button is pressed only once.
                    timer.Stop();
                    Form form = Application.OpenForms[0];
                    (accept ? form.AcceptButton : form.CancelButton).PerformClick();
                };
                timer.Start();
                axCD.NewFolderBrowserDialog(null, currFolder, out newFolder, out resultOK,
                    "Pick a folder", false, Guid.NewGuid());
            }
        }

        [Fact]
        public void AcceptedDialogGivesTheFolderItStartedIn()
        {
            // A fresh random folder under the temp path gives a start folder that exists and is
            // unique to this run.
            string folder = Directory.CreateDirectory(
                Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                Pick(folder, true, out string newFolder, out bool resultOK);
                Assert.True(resultOK);
                Assert.Equal(folder, newFolder);
            }
            finally
            {
                // Deleting in finally removes the folder even when an assertion fails.
                Directory.Delete(folder);
            }
        }

        [Fact]
        public void CancelledDialogGivesFalseAndNull()
        {
            // The temp path only serves as a start folder, since the dialog is cancelled.
            Pick(Path.GetTempPath(), false, out string newFolder, out bool resultOK);
            Assert.False(resultOK);
            Assert.Null(newFolder);
        }
    }
}
