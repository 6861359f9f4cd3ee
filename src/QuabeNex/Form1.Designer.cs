using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuabeNex
{
    public partial class Form1
    {
        /// <summary>
        /// Creates the main window: menu and tool bar; folder tree | message list | preview
        /// (header labels, attachment list, tabs with the browser and the text box); status strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem("&File");
            this.openMenuItem = new ToolStripMenuItem("&Open DXL folder...");
            this.saveMenuItem = new ToolStripMenuItem("&Export...");
            this.exportMenuItem = new ToolStripMenuItem("Export to Office &365...");
            this.exitMenuItem = new ToolStripMenuItem("E&xit");
            this.viewMenuItem = new ToolStripMenuItem("&View");
            this.toolsMenuItem = new ToolStripMenuItem("&Tools");
            this.importMenuItem = new ToolStripMenuItem("&Activate...");
            this.helpMenuItem = new ToolStripMenuItem("&Help");
            this.aboutMenuItem = new ToolStripMenuItem("&About...");
            this.mainToolStrip = new ToolStrip();
            this.openButton = new ToolStripButton("Open");
            this.firstSeparator = new ToolStripSeparator();
            this.exportButton = new ToolStripButton("Export");
            this.secondSeparator = new ToolStripSeparator();
            this.stopButton = new ToolStripButton("Stop");
            this.thirdSeparator = new ToolStripSeparator();
            this.helpButton = new ToolStripButton("Support");
            this.fourthSeparator = new ToolStripSeparator();
            this.refreshButton = new ToolStripButton("Reload");
            this.fifthSeparator = new ToolStripSeparator();
            this.settingsButton = new ToolStripButton("Office 365");
            this.sixthSeparator = new ToolStripSeparator();
            this.logButton = new ToolStripButton("Website");
            this.seventhSeparator = new ToolStripSeparator();
            this.licenseButton = new ToolStripButton("Activate");
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.progressLabel = new ToolStripStatusLabel();
            this.countStatusLabel = new ToolStripStatusLabel();
            this.timeLabel = new ToolStripStatusLabel();
            this.folderLabel = new ToolStripStatusLabel();
            this.versionLabel = new ToolStripStatusLabel();
            this.mainSplitContainer = new SplitContainer();
            this.folderTree = new TreeView();
            this.messageSplitContainer = new SplitContainer();
            this.messageList = new BrightIdeasSoftware.FastObjectListView();
            this.attachmentColumn = new BrightIdeasSoftware.OLVColumn();
            this.senderColumn = new BrightIdeasSoftware.OLVColumn();
            this.subjectColumn = new BrightIdeasSoftware.OLVColumn();
            this.dateColumn = new BrightIdeasSoftware.OLVColumn();
            this.typeColumn = new BrightIdeasSoftware.OLVColumn();
            this.sizeColumn = new BrightIdeasSoftware.OLVColumn();
            this.previewSplitContainer = new SplitContainer();
            this.previewPanel = new Panel();
            this.logoPictureBox = new PictureBox();
            this.fromLabel = new Label();
            this.fromValueLabel = new Label();
            this.toLabel = new Label();
            this.toValueLabel = new Label();
            this.ccLabel = new Label();
            this.ccValueLabel = new Label();
            this.subjectLabel = new Label();
            this.subjectValueLabel = new Label();
            this.dateLabel = new Label();
            this.dateValueLabel = new Label();
            this.itemCountLabel = new Label();
            this.attachmentList = new ListView();
            this.tabControl = new TabControl();
            this.htmlTabPage = new TabPage("HTML");
            this.webBrowser = new WebBrowser();
            this.textTabPage = new TabPage("Text");
            this.bodyTextBox = new RichTextBox();
            this.imageList = new ImageList(this.components);
            this.largeIcons = new ImageList(this.components);
            this.smallImages = new ImageList(this.components);
            this.itemIcons = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.openMenuItem, this.saveMenuItem, this.exportMenuItem, this.exitMenuItem });
            this.toolsMenuItem.DropDownItems.Add(this.importMenuItem);
            this.helpMenuItem.DropDownItems.Add(this.aboutMenuItem);
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.viewMenuItem, this.toolsMenuItem, this.helpMenuItem });
            this.menuStrip.Name = "menuStrip";
            this.openMenuItem.Click += new System.EventHandler(this.OnBrowseClick);
            this.saveMenuItem.Click += new System.EventHandler(this.OnExportClicked);
            this.exportMenuItem.Click += new System.EventHandler(this.OnExportButtonClick);
            this.exitMenuItem.Click += new System.EventHandler(this.OnExitClick);
            this.importMenuItem.Click += new System.EventHandler(this.OnActivateClick);
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Items.AddRange(new ToolStripItem[] { this.openButton, this.firstSeparator, this.exportButton, this.secondSeparator,
                this.stopButton, this.thirdSeparator, this.helpButton, this.fourthSeparator, this.refreshButton, this.fifthSeparator,
                this.settingsButton, this.sixthSeparator, this.logButton, this.seventhSeparator, this.licenseButton });
            this.mainToolStrip.Name = "mainToolStrip";
            this.openButton.Click += new System.EventHandler(this.OnBrowseClick);
            this.exportButton.Click += new System.EventHandler(this.OnExportClicked);
            this.stopButton.Click += new System.EventHandler(this.OnLoadCanceled);
            this.helpButton.Click += new System.EventHandler(this.OnSupportClick);
            this.refreshButton.Click += new System.EventHandler(this.OnBrowseClick);
            this.settingsButton.Click += new System.EventHandler(this.OnExportButtonClick);
            this.logButton.Click += new System.EventHandler(this.OnWebsiteClick);
            this.licenseButton.Click += new System.EventHandler(this.OnActivateClick);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.progressLabel, this.countStatusLabel, this.timeLabel, this.folderLabel, this.versionLabel });
            this.statusStrip.Name = "statusStrip";
            // 
            // image lists: blank placeholders under the keys the code asks for; the folder image
            // is at index 10
            // 
            string[] imageKeys = { "attachment", "mailex", "mailex2", "mailex3", "mailex4", "mailex5", "image6", "image7", "image8", "image9", "folder" };
            foreach (string imageKey in imageKeys)
            {
                this.imageList.Images.Add(imageKey, new Bitmap(16, 16));
            }
            // 
            // folderTree
            // 
            this.folderTree.Dock = DockStyle.Fill;
            this.folderTree.CheckBoxes = true;
            this.folderTree.HideSelection = false;
            this.folderTree.PathSeparator = Path.DirectorySeparatorChar.ToString();
            this.folderTree.Name = "folderTree";
            this.folderTree.AfterSelect += new TreeViewEventHandler(this.OnFolderSelected);
            this.folderTree.AfterCheck += new TreeViewEventHandler(this.TreeViewAfterCheck);
            // 
            // messageList
            // 
            this.attachmentColumn.Text = "";
            this.attachmentColumn.Width = 28;
            this.senderColumn.AspectName = "From";
            this.senderColumn.Text = "From";
            this.senderColumn.Width = 180;
            this.subjectColumn.AspectName = "Subject";
            this.subjectColumn.Text = "Subject";
            this.subjectColumn.Width = 260;
            this.dateColumn.AspectName = "Date";
            this.dateColumn.Text = "Date";
            this.dateColumn.Width = 140;
            this.typeColumn.AspectName = "szTYPE";
            this.typeColumn.Text = "Type";
            this.sizeColumn.AspectName = "To";
            this.sizeColumn.Text = "To";
            this.sizeColumn.Width = 160;
            this.messageList.Columns.AddRange(new ColumnHeader[] { this.attachmentColumn, this.senderColumn, this.subjectColumn, this.dateColumn, this.typeColumn, this.sizeColumn });
            this.messageList.Dock = DockStyle.Fill;
            this.messageList.MultiSelect = false;
            this.messageList.HideSelection = false;
            this.messageList.SmallImageList = this.imageList;
            this.messageList.Name = "messageList";
            this.messageList.SelectedIndexChanged += new System.EventHandler(this.ShowSelectedMessage);
            // 
            // previewPanel: header labels, logo and attachment list
            // 
            this.PlaceHeaderRow(this.fromLabel, "From:", this.fromValueLabel, 4);
            this.PlaceHeaderRow(this.toLabel, "To:", this.toValueLabel, 24);
            this.PlaceHeaderRow(this.ccLabel, "Cc:", this.ccValueLabel, 44);
            this.PlaceHeaderRow(this.subjectLabel, "Subject:", this.subjectValueLabel, 64);
            this.PlaceHeaderRow(this.dateLabel, "Date:", this.dateValueLabel, 84);
            this.itemCountLabel.Text = "Attachments:";
            this.itemCountLabel.Location = new Point(4, 106);
            this.itemCountLabel.Size = new Size(80, 18);
            this.attachmentList.Location = new Point(88, 104);
            this.attachmentList.Size = new Size(560, 40);
            this.attachmentList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.attachmentList.View = View.List;
            this.attachmentList.Name = "attachmentList";
            this.attachmentList.MouseDoubleClick += new MouseEventHandler(this.OpenSelectedFile);
            this.logoPictureBox.Location = new Point(660, 4);
            this.logoPictureBox.Size = new Size(48, 48);
            this.logoPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.previewPanel.Controls.AddRange(new Control[] { this.fromLabel, this.fromValueLabel, this.toLabel, this.toValueLabel, this.ccLabel, this.ccValueLabel,
                this.subjectLabel, this.subjectValueLabel, this.dateLabel, this.dateValueLabel, this.itemCountLabel, this.attachmentList, this.logoPictureBox });
            this.previewPanel.Dock = DockStyle.Fill;
            this.previewPanel.Name = "previewPanel";
            // 
            // tabControl: the browser and the text box
            // 
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            this.htmlTabPage.Controls.Add(this.webBrowser);
            this.bodyTextBox.Dock = DockStyle.Fill;
            this.bodyTextBox.ReadOnly = true;
            this.bodyTextBox.Name = "bodyTextBox";
            this.textTabPage.Controls.Add(this.bodyTextBox);
            this.tabControl.TabPages.AddRange(new TabPage[] { this.htmlTabPage, this.textTabPage });
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            // 
            // split containers: folder tree | message list over preview
            // 
            this.previewSplitContainer.Dock = DockStyle.Fill;
            this.previewSplitContainer.Orientation = Orientation.Horizontal;
            this.previewSplitContainer.Panel1.Controls.Add(this.previewPanel);
            this.previewSplitContainer.Panel2.Controls.Add(this.tabControl);
            this.previewSplitContainer.Size = new Size(836, 406);
            this.previewSplitContainer.SplitterDistance = 150;
            this.messageSplitContainer.Dock = DockStyle.Fill;
            this.messageSplitContainer.Orientation = Orientation.Horizontal;
            this.messageSplitContainer.Panel1.Controls.Add(this.messageList);
            this.messageSplitContainer.Panel2.Controls.Add(this.previewSplitContainer);
            this.messageSplitContainer.Size = new Size(836, 630);
            this.messageSplitContainer.SplitterDistance = 220;
            this.mainSplitContainer.Dock = DockStyle.Fill;
            this.mainSplitContainer.Panel1.Controls.Add(this.folderTree);
            this.mainSplitContainer.Panel2.Controls.Add(this.messageSplitContainer);
            this.mainSplitContainer.Size = new Size(1100, 630);
            this.mainSplitContainer.SplitterDistance = 260;
            // 
            // Form1
            // 
            this.ClientSize = new Size(1100, 700);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "DXL Converter";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void PlaceHeaderRow(Label caption, string captionText, Label value, int top)
        {
            caption.Text = captionText;
            caption.Location = new Point(4, top);
            caption.Size = new Size(80, 18);
            value.Location = new Point(88, top);
            value.Size = new Size(560, 18);
            value.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            value.AutoEllipsis = true;
        }
    }
}
