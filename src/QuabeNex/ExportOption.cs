/*
 * Dialog that collects an export destination folder and an export mode string, then closes. Load
 * sets CancelProcess to true and a default mode. Each radio button's handler replaces export_mode
 * with a string from StringTable. The folder button stores the picked path and shows it in a
 * disabled text box. OK clears CancelProcess only once a path is set. The caller reads
 * destinationPath, export_mode and CancelProcess after the form closes.
 */
using System;
using System.Windows.Forms;

namespace QuabeNex
{
    public partial class ExportOption : Form
    {
        public ExportOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the folder browser sets this inside the form; the path text box is disabled, so
        /// typing cannot change it.
        /// </summary>
        private string _destinationPath;

        public string destinationPath
        {
            get{ return _destinationPath;}
            set{ _destinationPath = value;}
        }

        private bool _cancelProcess;

        public bool CancelProcess
        {
            get { return _cancelProcess; }
            set { _cancelProcess = value; }
        }

        private string _tempPath;

        public string tempPath
        {
            get { return _tempPath; }
            set { _tempPath = value; }
        }

        private string _exportMode;

        public string export_mode
        {
            get { return _exportMode; }
            set { _exportMode = value; }
        }

        /// <summary>
        /// Load sets CancelProcess to true each time the form is shown, so closing the window any
        /// way but OK counts as cancelled.
        /// </summary>
        private void btnCancel_Click(object o, EventArgs a)
        {
            CancelProcess = true;
            this.Close();
        }

        private void btnOk_Click(object o, EventArgs a)
        {
            // A null or empty path keeps the dialog open, and CancelProcess stays true from Load.
            if(string.IsNullOrEmpty(destinationPath))
            {
                MessageBox.Show("Please select destination path first", StringTable.StringTable.Get(456));
                return;
            }
            // Cleared so the caller reads a confirmed run with a path and a mode.
            CancelProcess = false;
            this.Close();
        }
        
        private void btnChooseFolder_Click(object o, EventArgs a)
        {
            DialogResult di;
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            di = folderBrowserDialog.ShowDialog();
            // Cancelling the browser leaves any earlier path and text box value as they were.
            if (di == DialogResult.OK)
            {
                destinationPath = folderBrowserDialog.SelectedPath.ToString();
                if (destinationPath != "")
                {
                    this.txtSavePath.Text = destinationPath;
                }
            }
            folderBrowserDialog.Dispose();
        }

        /// <summary>
        /// The Subject button starts checked, but its handler is attached after Checked is set, so
        /// it does not run at startup; Load sets the same mode string by hand instead.
        /// </summary>
        private void ExportOption_Load(object o, EventArgs a)
        {
            CancelProcess = true;
            export_mode = StringTable.StringTable.Get(30214);
        }

        /// <summary>
        /// None of these handlers tests Checked, so each one writes export_mode both when its
        /// button becomes checked and when it becomes unchecked.
        /// </summary>
        private void rdbtnSubject_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30214);
        }

        private void rdbtnOldestFirst_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30598);
        }

        private void rbdnewestFirst_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30562);
        }

        private void rbdlargestFirst_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30572);
        }

        private void rdbtnFrom_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30434);
        }

        private void rdbtnReceivedDate_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30540);
        }

        private void rdbtnSentDate_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30474);
        }

        private void rbdnone_CheckedChanged(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(12040);
        }

        private void rbdnone_CheckedChanged_1(object o, EventArgs a)
        {
            export_mode = StringTable.StringTable.Get(30434);
        }
    }
}
