/*
 * Declares the state of a Windows Forms main window for browsing and exporting mail: menu, toolbar
 * and status strip controls, a folder tree beside a message list, and a preview area with header
 * labels and HTML or plain-text body tabs. Alongside the controls are fields for three mail
 * sources: an Aspose PST store with its folders, Exchange Web Services folders with a service
 * object, and DXL file data. Dispose releases the designer component container before handing off
 * to the base form.
 */
using Aspose.Email.Storage.Pst;
using DxlMailExtraction;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace QuabeNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Container for designer-created components. It is the only field that Dispose releases
        /// directly, and it stays null when nothing was added to it.
        /// </summary>
        private IContainer components;
        private StatusStrip statusStrip;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem importMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStrip mainToolStrip;
        private ToolStripButton openButton;
        private ToolStripSeparator firstSeparator;
        private ToolStripButton exportButton;
        private ToolStripSeparator secondSeparator;
        private ToolStripButton stopButton;
        private ToolStripSeparator thirdSeparator;
        private ToolStripButton helpButton;
        private ToolStripSeparator fourthSeparator;
        private ToolStripButton refreshButton;
        private ToolStripSeparator fifthSeparator;
        private ToolStripButton settingsButton;
        private ToolStripSeparator sixthSeparator;
        private ToolStripButton logButton;
        private ToolStripSeparator seventhSeparator;
        private ToolStripButton licenseButton;
        private SplitContainer mainSplitContainer;
        private TreeView folderTree;
        private SplitContainer messageSplitContainer;
        /// <summary>
        /// Message grid from the ObjectListView library. The OLVColumn fields declared below use
        /// the column type of that library.
        /// </summary>
        private BrightIdeasSoftware.FastObjectListView messageList;
        private SplitContainer previewSplitContainer;
        private Panel previewPanel;
        private PictureBox logoPictureBox;
        private ImageList imageList;
        private ImageList largeIcons;
        private System.Windows.Forms.ListView attachmentList;
        private BrightIdeasSoftware.OLVColumn senderColumn;
        private BrightIdeasSoftware.OLVColumn attachmentColumn;
        private BrightIdeasSoftware.OLVColumn dateColumn;
        private BrightIdeasSoftware.OLVColumn sizeColumn;
        private BrightIdeasSoftware.OLVColumn typeColumn;
        private BrightIdeasSoftware.OLVColumn subjectColumn;
        private ToolStripStatusLabel statusLabel;
        private ToolStripStatusLabel progressLabel;
        private ToolStripStatusLabel countStatusLabel;
        private ToolStripStatusLabel timeLabel;
        private ToolStripStatusLabel folderLabel;
        private ToolStripStatusLabel versionLabel;
        private System.Windows.Forms.Label toLabel;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.Label toValueLabel;
        private System.Windows.Forms.Label ccLabel;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.Label fromValueLabel;
        private System.Windows.Forms.Label fromLabel;
        private System.Windows.Forms.Label subjectValueLabel;
        private System.Windows.Forms.Label dateValueLabel;
        private System.Windows.Forms.Label ccValueLabel;
        private System.Windows.Forms.Label itemCountLabel;
        private TabControl tabControl;
        private TabPage htmlTabPage;
        private WebBrowser webBrowser;
        private TabPage textTabPage;
        private RichTextBox bodyTextBox;
        private bool isBusy;
        private string tempPath;
        private string exportServerName;
        /// <summary>
        /// Aspose.Email handle for a PST file. The FolderInfo fields after it use that library's
        /// folder descriptor type.
        /// </summary>
        private PersonalStorage pstStorage;
        private FolderInfo rootFolder;
        private FolderInfo inboxFolder;
        private FolderInfo sentFolder;
        private FolderInfo draftsFolder;
        private FolderInfo taskFolder;
        private string exportFileName;
        private string baseFolder;
        private string activationMessage;
        private string appTitle;
        private string domain;
        /// <summary>
        /// The only public field of the form, so code outside the class can read or replace it.
        /// </summary>
        public Lisense License;
        private ImageList smallImages;
        private ImageList itemIcons;
        private IconListManager iconManager;
        private string licenseData;
        private bool isCancelled;
        private string lastError;
        private string lastStatus;
        private BackgroundWorker exportWorker;
        private BackgroundWorker loadWorker;
        private BackgroundWorker folderWorker;
        private bool cancelRequested;
        private AlertForm progressForm;
        private string selectedFolderPath;
        /// <summary>
        /// These four folders are Exchange Web Services objects, kept apart from the Aspose
        /// FolderInfo fields above.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder currentFolder;
        private Microsoft.Exchange.WebServices.Data.Folder exchangeInbox;
        private Microsoft.Exchange.WebServices.Data.Folder exchangeSentFolder;
        private Microsoft.Exchange.WebServices.Data.Folder exchangeDraftsFolder;
        /// <summary>
        /// Typed lists of folder, DXL file and message header objects, one list per kind of entry.
        /// </summary>
        private List<clsFolderList> folderEntries;
        private List<dxlfiledataobject> dxlFiles;
        private List<clsMessageHeader> messageHeaders;
        private DxlBodyExtractor bodyParser;
        private clsFolderList selectedFolder;
        /// <summary>
        /// Exchange Web Services client object that belongs with the EWS folder fields above.
        /// </summary>
        private ExchangeService exchangeService;

        /// <summary>
        /// Follows the Windows Forms dispose pattern. Managed components are released only when
        /// disposing is true, which means the call came from Dispose() rather than from the
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when no component was added to it, so this check prevents a
            // NullReferenceException during disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs on both the disposing and finalizer paths, after the container has been
            // released, so the base Form frees its own handle and child controls last.
            base.Dispose(disposing);
        }
    }
}
