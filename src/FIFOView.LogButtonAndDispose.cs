/*
 * Toggles FIFO data logging from one button whose caption holds the state. Enabling needs a chosen
 * file path, records append or overwrite mode, and stops if FileCreate fails. Disabling clears the
 * export flags and closes the log file. While logging is on, the file dialog button and mode radio
 * buttons are locked so the target cannot change.
 */
using System;
using System.Windows.Forms;

namespace BMy42
{
    public partial class FIFOView : Form
    {
        private void btnLogging_Click(object sender, EventArgs e)
        {
            // Only the caption text is checked here, so changing the caption string breaks the
            // toggle.
            if (btnLogging.Text == "Enable Logging")
            {
                if (txtFilePath.Text != string.Empty)
                {
                    if (rdbtnAppend.Checked)
                    {
                        _filewritemode = 0x01;
                    }
                    else
                    {
                        _filewritemode = 0x02;
                    }
                    // The flags are set only after the file opens, so a failure leaves logging off
                    // and the caption unchanged.
                    if (!FileCreate())
                    {
                        return;
                    }
                    FIFODataExportNeeded = true;
                    _headerexportneeded = true;
                    EnableFIFORelatedButtons(btnFileSaveDialog, false);
                    rdbtnAppend.Enabled = false;
                    rdbtnOverWrite.Enabled = false;
                    btnLogging.Text = "Disable Logging";
                    LogEnabled = true;
                }
                else
                {
                    MessageBox.Show("Please select a valid file for logging FIFO data.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    LogEnabled = false;
                }
            }
            else
            {
                FIFODataExportNeeded = false;
                _headerexportneeded = false;
                CloseDatalogFile();
                EnableFIFORelatedButtons(btnFileSaveDialog, true);
                rdbtnAppend.Enabled = true;
                rdbtnOverWrite.Enabled = true;
                btnLogging.Text = "Enable Logging";
                LogEnabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
