using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AboutDialog;

namespace QuabeNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the About window and the main window that opened it, so closing About re-enables
        /// the main window.
        /// </summary>
        private sealed class ExportFormScope
        {
            public AboutForm ownedForm;
            public Form1 owner;

            public void OnExportFormClosed(object sender, FormClosedEventArgs e)
            {
                owner.Enabled = true;
                ownedForm = null;
            }
        }

        /// <summary>
        /// Same job as ExportFormScope, for the activation window.
        /// </summary>
        private sealed class ActivationDialogContext
        {
            public ActivationForm activationForm;
            public Form1 owner;

            public void OnActivationFormClosed(object sender, FormClosedEventArgs e)
            {
                owner.Enabled = true;
                activationForm = null;
            }
        }

        /// <summary>
        /// Starts the folder scan once the browse dialog is confirmed. The picked root is kept in
        /// lastError, which the scan and every export read as the root path.
        /// </summary>
        private sealed class BrowseDialogContext
        {
            public BrowseLoadDialog browseDialog;
            public Form1 owner;

            public void OnBrowseDialogClosed(object sender, FormClosedEventArgs e)
            {
                if (browseDialog != null && !browseDialog.CancelProcess)
                {
                    owner.lastError = browseDialog.SelectedPath;
                    owner.folderTree.Nodes.Clear();
                    owner.folderEntries = new List<clsFolderList>();
                    owner.isBusy = false;
                    owner.folderWorker = new BackgroundWorker();
                    owner.folderWorker.WorkerReportsProgress = true;
                    owner.folderWorker.WorkerSupportsCancellation = true;
                    owner.folderWorker.DoWork += new DoWorkEventHandler(owner.ScanFolderTree);
                    owner.folderWorker.ProgressChanged += new ProgressChangedEventHandler(owner.OnScanProgressChanged);
                    owner.folderWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(owner.OnScanCompleted);
                    owner.progressForm = new AlertForm();
                    owner.progressForm.StartPosition = FormStartPosition.CenterScreen;
                    owner.progressForm.Canceled += new EventHandler<EventArgs>(owner.OnLoadCanceled);
                    owner.progressForm.Show();
                    owner.Cursor = Cursors.WaitCursor;
                    owner.folderWorker.RunWorkerAsync();
                }
                browseDialog = null;
            }
        }

        /// <summary>
        /// The root node of one folder scan.
        /// </summary>
        private sealed class ScanContext
        {
            public Form1 owner;
            public TreeNode rootNode;

            public void ResetProgressAndExpand()
            {
                owner.progressForm.ProgressValue = 0;
                if (rootNode != null)
                {
                    rootNode.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Adds the scan's root node, checked and with the folder image at index depth.
        /// </summary>
        private sealed class NodeAddScope
        {
            public ScanContext parentScope;
            public int depth;

            public void AddCheckedNode()
            {
                parentScope.rootNode = parentScope.owner.folderTree.Nodes.Add(parentScope.owner.lastError);
                parentScope.rootNode.ImageIndex = depth;
                parentScope.rootNode.SelectedImageIndex = depth;
                parentScope.rootNode.Checked = true;
            }
        }
    }
}
