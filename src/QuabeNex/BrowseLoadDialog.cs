/*
 * Builds a fixed-size folder-picker dialog in code. The path can be typed or filled from a
 * FolderBrowserDialog. OK accepts it only if the folder exists, then rewrites it as a full path
 * with no trailing separator before closing. Cancel, Escape and the title-bar close box all end
 * with CancelProcess true. The caller reads CancelProcess and SelectedPath after the form closes,
 * for example in a FormClosed handler.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuabeNex
{
    /// <summary>
    /// Asks for the root folder of the DXL exports. CancelProcess stays true unless OK closes the
    /// dialog with an existing folder.
    /// </summary>
    public partial class BrowseLoadDialog : Form
    {
        private Label pathLabel;
        private TextBox txtFolderPath;
        private Button btnChooseFolder;
        private Button btnOk;
        private Button btnCancel;

        public BrowseLoadDialog()
        {
            pathLabel = new Label { Location = new Point(12, 15), Size = new Size(120, 18), Text = "DXL folder:" };
            txtFolderPath = new TextBox { Location = new Point(135, 12), Size = new Size(300, 22), Name = "txtFolderPath" };
            btnChooseFolder = new Button { Location = new Point(441, 11), Size = new Size(31, 24), Name = "btnChooseFolder", Text = "..." };
            btnOk = new Button { Location = new Point(316, 48), Size = new Size(75, 25), Name = "btnOk", Text = "OK" };
            btnCancel = new Button { Location = new Point(397, 48), Size = new Size(75, 25), Name = "btnCancel", Text = "Cancel" };
            btnChooseFolder.Click += new EventHandler(this.btnChooseFolder_Click);
            btnOk.Click += new EventHandler(this.btnOk_Click);
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            Controls.AddRange(new Control[] { pathLabel, txtFolderPath, btnChooseFolder, btnOk, btnCancel });
            // Enter anywhere in the dialog runs btnOk_Click, and Escape runs btnCancel_Click, so
            // the keyboard follows the same checks as the buttons.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(484, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BrowseLoadDialog";
            Text = "Open DXL folder";
            // Starting at true means closing the window by its title bar, which runs no handler
            // here, is read as a cancel.
            CancelProcess = true;
        }

        public bool CancelProcess { get; set; }

        public string SelectedPath
        {
            get { return txtFolderPath.Text; }
            set { txtFolderPath.Text = value; }
        }

        private void btnChooseFolder_Click(object sender, EventArgs e)
        {
            // If the browser is dismissed, the text box keeps whatever was typed before.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                SelectedPath = folderBrowserDialog.SelectedPath;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Directory.Exists is false for an empty, malformed or missing path. The dialog then
            // stays open with CancelProcess unchanged.
            if (!Directory.Exists(SelectedPath))
            {
                MessageBox.Show("Please select an existing folder first.");
                return;
            }
            // A trailing separator would give the tree's root node an empty last name.
            SelectedPath = Path.GetFullPath(SelectedPath).TrimEnd(Path.DirectorySeparatorChar);
            // Cleared only after the path is normalized, so a caller that sees false reads the
            // final form. For example, a typed C:\Exports\ is read as C:\Exports, and a relative
            // name is resolved against the current directory.
            CancelProcess = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Reset explicitly so Escape or Cancel after an earlier state still reports a cancel.
            CancelProcess = true;
            Close();
        }
    }
}
