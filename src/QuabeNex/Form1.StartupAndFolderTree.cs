/*
 * Builds the main window's startup state, checks the stored license in the background and fills a
 * checked tree of folders under a chosen root. The constructor sets up lists and network settings,
 * then OnFormLoad prepares image lists and starts a BackgroundWorker that runs
 * software_activation. That method reads a registry value and passes it through DecryptString,
 * DecompressBase64 and XML parsing into the shared License object, which the About and activation
 * dialogs receive. ScanFolderTree runs as worker code: it adds a root node for the path in
 * lastError, then ScanRootFolder and the recursive PopulateFolderTreeView add one node and one
 * folderEntries record per subfolder. Controls are updated through Invoke whenever InvokeRequired
 * is true.
 */
namespace QuabeNex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    using System.IO.Compression;

    using System.Diagnostics;

    using System.Threading;

    using DxlMailExtraction;
    using AboutDialog;
    using System.Management;
    using System.Xml.Linq;
    using System.Security.Cryptography;

    public partial class Form1 : Form
    {
        #region "TOP"
        /// <summary>
        /// The collections and the License object are created before Run and before any load
        /// handler, so later handlers can add to them without null checks; domain is the registry
        /// subkey path that software_activation opens under the current user.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            bodyParser = new DxlBodyExtractor();
            folderEntries = new List<clsFolderList>();
            messageHeaders = new List<clsMessageHeader>();
            dxlFiles = new List<dxlfiledataobject>();
            License = new Lisense();
            domain = @"Software\DXLConverter";

            // Turning this off stops the debugger check on control access from other threads, so
            // worker code that sets control properties directly does not throw.
            CheckForIllegalCrossThreadCalls = false;

            // The flags are combined with OR, so each of the four protocols stays allowed for
            // connections made through ServicePointManager in this process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Run adds a process-wide handler with +=, so each Form1 instance that is constructed
            // attaches the callback once more.
            Run();

        }

        #region validation certificate
        /// <summary>
        /// Attaches ValidateServerCertificate to the static ServicePointManager callback, so it is
        /// consulted for HTTPS requests made through that API in the whole process, not just this
        /// form.
        /// </summary>
        public void Run()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }

        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accept the certificate only if the platform's validation succeeded.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        #endregion

        /// <summary>
        /// The image lists are given 32-bit colour and 16x16 size before IconListManager is built
        /// from them, and the lists are then shared with attachmentList; any failure here is
        /// swallowed, so the form still loads without icons.
        /// </summary>
        private void OnFormLoad(object sender, System.EventArgs e)
        {
            // Invoke is called from the load handler on the UI thread, so AssignTreeImageList runs
            // at once, before the rest of the load steps.
            folderTree.Invoke(new MethodInvoker(AssignTreeImageList));
            try
            {
                smallImages.ColorDepth = ColorDepth.Depth32Bit;
                itemIcons.ColorDepth = ColorDepth.Depth32Bit;
                smallImages.ImageSize = new Size(16, 16);
                itemIcons.ImageSize = new Size(16, 16);
                iconManager = new IconListManager(smallImages, itemIcons);
                attachmentList.LargeImageList = itemIcons;
                attachmentList.SmallImageList = smallImages;
            }
            catch
            {
            }

            tempPath = Path.GetTempPath();
            // The license check runs on a worker and is not awaited, so ConfigureColumns and the
            // first paint do not wait for WMI or registry access.
            StartActivationCheck();
            ConfigureColumns();
        }

        private void StartActivationCheck()
        {
            // Only DoWork is attached; with no completed handler, results reach the UI only
            // through what CheckActivation itself sets.
            BackgroundWorker ibco = new BackgroundWorker();
            ibco.DoWork += CheckActivation;
            ibco.RunWorkerAsync();
        }

        private void CheckActivation(object sender, DoWorkEventArgs e)
        {

            // Called from DoWork, this handler normally runs on a pool thread, where
            // InvokeRequired is true, so the title is set by UpdateActivationTitle on the UI
            // thread; the else branch runs only when the method is called on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateActivationTitle));
            }
            else
            {
                // activationMessage is later handed to the About dialog through
                // SetRegistrationState, so it must be set before that dialog opens.
                if (software_activation())
                {
                    try
                    {
                        activationMessage = "acttivated";
                        this.Text = "Unlicensed Version, DXL to PST Converter 2016 [Version : 1.0.0]";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);

                    }
                }
                else
                {
                    try
                    {
                        activationMessage = "not";
                        this.Text = "Unlicensed Version, DXL to PST Converter 2016 [Version : 1.0.0]-(to buy full version call 555-010 0100)";

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);

                    }
                }
            }
        }

        /// <summary>
        /// The ImageKey strings and the keys returned by the two getters name images in the list
        /// view's image list; a key that is not there shows no image.
        /// </summary>
        private void ConfigureColumns()
        {
            attachmentColumn.ImageKey = "attachment";
            dateColumn.ImageKey = "mailex3";
            attachmentColumn.ImageGetter = GetAttachmentImage;
            dateColumn.ImageGetter = GetTypeImage;

        }

        /// <summary>
        /// Returns the image key "attachment" when the row's HasAttachment is true and -1
        /// otherwise, including a null row.
        /// </summary>
        private object GetAttachmentImage(object rowObject)
        {
            if (rowObject != null)
            {
                // The cast throws InvalidCastException if a row object is not a clsMessageHeader;
                // only a null row skips it.
                clsMessageHeader chmsg = (clsMessageHeader)rowObject;
                if (chmsg == null)
                {
                    return -1;
                }
                if (chmsg.HasAttachment == true)
                {
                    return "attachment";
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Chooses an icon key from substrings of szTYPE, with the first matching branch winning:
        /// "IPM.Note" gives "mailex2", "application/rtf" gives "mailex3", and an empty, null or
        /// unmatched type gives "mailex".
        /// </summary>
        private object GetTypeImage(object rowObject)
        {
            string scheme = "";
            if (rowObject != null)
            {
                clsMessageHeader chmsg = (clsMessageHeader)rowObject;
                if (!string.IsNullOrEmpty(chmsg.szTYPE))
                {
                    // IMM and IPM are tested first, so a type holding one of them and also a MIME
                    // text such as "application/rtf" still gets "mailex2".
                    if (chmsg.szTYPE.Contains("IMM") || chmsg.szTYPE.Contains("IPM"))
                    {
                        scheme = "mailex2";
                        return scheme;

                    }
                    else if (chmsg.szTYPE.Contains("application/ms-tnef") ||
                             chmsg.szTYPE.Contains("application/ms-tnef; name=winmail.dat") ||
                             chmsg.szTYPE.Contains("application/vnd.ms-office")
                             || chmsg.szTYPE.Contains("application/vnd.openxmlformats-officedocument.presentationml.presentation")
                             || chmsg.szTYPE.Contains("application/x-rar-compressed"))
                    {
                        scheme = "mailex4";
                        return scheme;
                    }
                    else if (chmsg.szTYPE.Contains("application/x-www-form-urlencoded")
                             || chmsg.szTYPE.Contains("application/xhtml+xml"))
                    {
                        scheme = "mailex5";
                        return scheme;
                    }
                    else if (chmsg.szTYPE.Contains("application/octet-stream")
                             || chmsg.szTYPE.Contains("application/rtf"))
                    {
                        scheme = "mailex3";
                        return scheme;
                    }
                    else if (chmsg.szTYPE.Contains("application/sound")
                             || chmsg.szTYPE.Contains("application/wav"))
                    {
                        scheme = "mailex";
                        return scheme;
                    }
                    else
                    {
                        scheme = "mailex";
                        return scheme;
                    }
                }
                else
                {
                    scheme = "mailex";
                    return scheme;
                }
            }
            else
            {
                scheme = "mailex";

                return scheme;
            }
        }


        /// <summary>
        /// Returns the MD5 digest as 32 lowercase hex characters; the input is encoded with
        /// Encoding.Default, the system code page on .NET Framework, so characters outside it can
        /// hash differently on other machines.
        /// </summary>
        private string ComputeMd5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();

            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes 
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // The "x2" format writes each byte as two lowercase digits, so byte 10 becomes
                // "0a" and the string length is twice the 16 digest bytes.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Returns true only when the stored license decodes to XML whose last "Mamber" element has
        /// a STATUS of exactly "Active", matched case-sensitively; a missing registry key, empty
        /// data or any decode failure leads to false unless License already held "Active".
        /// </summary>
        public bool software_activation()
        {
            string fromFile = "";
            string jun = "";

            // Get a ManagementObjectCollection of Network Adapters
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_NetworkAdapterConfiguration");
            String s = null;
            foreach (ManagementObject mo in searcher.Get())
            {
                s = mo["MacAddress"].ToString();


            }
            // The key is opened read-only under HKEY_CURRENT_USER; if it does not exist the method
            // returns false before touching License.
            string softwarecode = domain;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(softwarecode);
            if (rk == null) return false;
            string[] aiueo = rk.GetValueNames();
            object j;
            // Only the value named "Surveillance" is kept; if it is absent, licenseData keeps
            // whatever the field held before.
            foreach (string k in aiueo)
            {
                j = rk.GetValue(k);
                if (k == "Surveillance")
                {
                    licenseData = j.ToString();
                }
            }

            try
            {
                // The decode order is decrypt then decompress, the reverse of how such text would
                // be built; if either step throws, fromFile keeps the raw registry text and the
                // XML parse below fails into the empty catch.
                fromFile = licenseData;
                fromFile = DecompressBase64(DecryptString(fromFile));
            }
            catch
            {
            }

            if (fromFile != "" && fromFile != null)
            {

                try
                {
                    // A parse failure or a missing child element throws into the empty catch
                    // below, which can leave License only partly updated from the element being
                    // read.
                    XDocument xdoc = XDocument.Parse(fromFile);
                    jun = "";
                    if (xdoc != null)
                    {
                        // Each "Mamber" element overwrites the same License fields, so with
                        // several elements the last one decides the result.
                        foreach (XElement xele in xdoc.Root.Elements("Mamber"))
                        {
                            License.Product = xele.Element("Product").Value.ToString();
                            License.Plan = xele.Element("Plan").Value.ToString();
                            License.email_id = xele.Element("email_id").Value.ToString();
                            License.machine_id = xele.Element("machine_id").Value.ToString();
                            License.serial_no = xele.Element("serial_no").Value.ToString();
                            License.start_date = xele.Element("start_date").Value.ToString();
                            License.expire_date = xele.Element("expire_date").Value.ToString();
                            License.STATUS = xele.Element("STATUS").Value.ToString();
                            License.signature = xele.Element("signature").Value.ToString();
                            // jun is the uppercase MD5 hex of the product, serial and both dates
                            // joined between asterisks and lowercased, for example "*abc123...*"
                            // turned into 32 uppercase hex digits.
                            jun = "*" + License.Product + License.serial_no + License.start_date + License.expire_date + "*";
                            jun = jun.ToLower();
                            jun = ComputeMd5Hash(jun);
                            jun = jun.ToUpper();




                            DateTime start = DateTime.Parse(License.start_date);
                            DateTime enddate = DateTime.Parse(License.expire_date);
                            DateTime today = DateTime.Now;
                        }
                    }
                }
                catch
                {
                }

                // STATUS is read from License rather than from this parse, so an earlier
                // successful load still counts if this one failed.
                if (License.STATUS == "Active")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {

                return false;
            }
        }

        /// <summary>
        /// Expects Base64 text whose first four bytes give the unpacked length and whose remaining
        /// bytes are a GZip stream; for 30 decoded bytes with a length field of 100, the last 26
        /// bytes are inflated into a 100-byte buffer.
        /// </summary>
        private static string DecompressBase64(string data)
        {
            byte[] gZipBuffer = Convert.FromBase64String(data);
            using (var memoryStream = new MemoryStream())
            {
                // BitConverter reads the four bytes in the machine's byte order, little-endian on
                // usual Windows hardware.
                int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                var buffer = new byte[dataLength];

                // The stream is rewound after writing, otherwise GZipStream would start reading at
                // its end and find no data.
                memoryStream.Position = 0;
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    // A single Read call fills the buffer; the result is decoded as UTF-8
                    // including all dataLength bytes.
                    gZipStream.Read(buffer, 0, buffer.Length);
                }
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Encrypts the UTF-16 bytes of data with AES and returns Base64; it must derive key and IV
        /// exactly as DecryptString does for the two to round-trip.
        /// </summary>
        private static string EncryptText(string data)
        {
            string coordinator = "KEY_PASSWORD_PLACEHOLDER";

            byte[] Key = Encoding.Unicode.GetBytes(data);

            using (Aes encryptor = Aes.Create())
            {
                // Rfc2898DeriveBytes with a password and salt yields a repeatable byte stream, so
                // the same inputs give the same key on every call.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(coordinator, new byte[]
                {
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                });
                // The key takes the first 32 derived bytes and the IV the next 16, so swapping
                // these two calls would change both values.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(Key, 0, Key.Length);
                        cs.Close();
                    }
                    // ms.ToArray is read after the CryptoStream is closed, because closing writes
                    // the final padded block.
                    data = Convert.ToBase64String(ms.ToArray());
                }
            }
            return data;
        }

        /// <summary>
        /// Reverses EncryptText: Base64 text to AES-decrypted bytes, read back as UTF-16; wrong
        /// input or a wrong key throws, which callers here catch.
        /// </summary>
        private static string DecryptString(string data)
        {
            string coordinator = "KEY_PASSWORD_PLACEHOLDER";
            // Every space is turned into '+', so Base64 text whose plus signs were changed to
            // spaces still decodes.
            data = data.Replace(" ", "+");

            byte[] Key = Convert.FromBase64String(data);

            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(coordinator, new byte[]
                {
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The decryptor is used in write mode, so plain bytes collect in ms and
                    // padding is removed when the stream closes.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(Key, 0, Key.Length);
                        cs.Close();
                    }
                    // Encoding.Unicode matches the UTF-16 encoding used when encrypting, so
                    // decrypting EncryptText output returns the original string.
                    data = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return data;
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            ConfirmExit();
        }

        private void ConfirmExit()
        {
            // The prompt has empty text and caption; only a Yes answer calls Application.Exit, and
            // No leaves the form open.
            if (MessageBox.Show("", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Opens the About dialog modally with the current License and activationMessage; the scope
        /// object carries the owner and dialog to its FormClosed handler.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportFormScope scope = new ExportFormScope();
            scope.owner = this;
            // The main form is disabled before ShowDialog, so its controls stay inert while the
            // dialog is open.
            this.Enabled = false;
            scope.ownedForm = new AboutForm();
            scope.ownedForm.Owner = this;
            scope.ownedForm.SetLicense(License);
            scope.ownedForm.SetRegistrationState(activationMessage);
            scope.ownedForm.StartPosition = FormStartPosition.CenterScreen;
            scope.ownedForm.FormClosed += scope.OnExportFormClosed;
            scope.ownedForm.ShowDialog();
        }

        private void OnWebsiteClick(object sender, EventArgs e)
        {
            Process.Start("https://www.converter.example/");
        }

        private void OnSupportClick(object sender, EventArgs e)
        {
            Process.Start("https://www.converter.example/support");
        }

        /// <summary>
        /// Opens the activation dialog modally and passes it the same License instance through lc,
        /// so changes it makes to that object are seen by this form.
        /// </summary>
        private void OnActivateClick(object sender, EventArgs e)
        {
            ActivationDialogContext context = new ActivationDialogContext();
            context.owner = this;
            this.Enabled = false;
            context.activationForm = new ActivationForm();
            context.activationForm.Owner = this;
            context.activationForm.lc = License;
            context.activationForm.StartPosition = FormStartPosition.CenterScreen;
            context.activationForm.FormClosed += context.OnActivationFormClosed;
            context.activationForm.ShowDialog();
        }
        #endregion

        //This brings up a dialog prompting for a directory
        private void OnBrowseClick(object sender, EventArgs e)
        {
            try
            {
                // The browse dialog is shown modally; its FormClosed handler on the context is
                // what acts on the choice, and any exception here is shown in a message box.
                BrowseDialogContext context = new BrowseDialogContext();
                context.owner = this;
                context.browseDialog = new BrowseLoadDialog();
                context.browseDialog.Owner = this;
                context.browseDialog.StartPosition = FormStartPosition.CenterScreen;
                context.browseDialog.FormClosed += context.OnBrowseDialogClosed;
                context.browseDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Worker handler for the folder scan: it builds the tree under the path held in lastError,
        /// then resets progress and sets isBusy; a nonexistent path skips the scan but still runs
        /// the reset steps.
        /// </summary>
        private void ScanFolderTree(object sender, DoWorkEventArgs e)
        {
            ScanContext context = new ScanContext();
            context.owner = this;
            // folderWorker keeps the running worker so other code can reach it after this handler
            // starts.
            folderWorker = sender as BackgroundWorker;
            // The scan waits half a second before touching the tree.
            Thread.Sleep(500);
            context.rootNode = null;
            if (Directory.Exists(lastError))
            {
                NodeAddScope nodeScope = new NodeAddScope();
                nodeScope.parentScope = context;
                nodeScope.depth = 10;
                // On a worker thread the root node is added through nodeScope on the UI thread;
                // otherwise it is added here and checked.
                if (folderTree.InvokeRequired)
                {
                    folderTree.Invoke(new MethodInvoker(nodeScope.AddCheckedNode));
                }
                else
                {
                    context.rootNode = folderTree.Nodes.Add(lastError);
                    context.rootNode.Checked = true;
                }
                try
                {
                    // The mail library license is applied before reading the tree; its failures
                    // are swallowed inside ApplyAsposeLicense, and scan errors are shown in a
                    // message box.
                    ApplyAsposeLicense();
                    ScanRootFolder(lastError, context.rootNode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // The reset and expand step runs after the scan so every node exists when ExpandAll is
            // reached.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(new MethodInvoker(context.ResetProgressAndExpand));
            }
            else
            {
                progressForm.ProgressValue = 0;
                if (context.rootNode != null)
                {
                    context.rootNode.ExpandAll();
                }
            }
            // The progress bar is set back to Blocks style here, after the scan ends.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(new MethodInvoker(SetProgressBlocksStyle));
            }
            else
            {
                progressForm.ProgressStyle = ProgressBarStyle.Blocks;
            }
            isBusy = true;
        }


        /// <summary>
        /// Recursively adds one checked child node per subfolder of directoryValue under
        /// parentNode, in the order GetDirectories returns them, and records each node in
        /// folderEntries.
        /// </summary>
        public void PopulateFolderTreeView(string directoryValue, TreeNode parentNode)
        {

            try
            {
                // A folder with no subfolders adds nothing, which ends the recursion on that
                // branch.
                string[] directoryArray = Directory.GetDirectories(directoryValue);
                if (directoryArray.Length > 0)
                {


                    foreach (string directory in directoryArray)
                    {

                        try
                        {
                            // Keeps the text after the last separator, so "C:\Mail\Inbox" gives
                            // "Inbox".
                            string directoryName = directory.Substring(directory.LastIndexOf(Path.DirectorySeparatorChar) + 1, directory.Length - directory.LastIndexOf(Path.DirectorySeparatorChar) - 1);
                            TreeNode directoryNode = new TreeNode(directoryName);
                            // Image index 10 is used for the normal, state and selected images
                            // alike, so a folder looks the same when selected.
                            directoryNode.ImageIndex = 10;
                            directoryNode.StateImageIndex = 10;
                            directoryNode.SelectedImageIndex = 10;
                            directoryNode.Checked = true;

                            // The record is added to folderEntries before the node is attached to
                            // the tree, and on the calling thread rather than through Invoke.
                            clsFolderList clstc = new clsFolderList();
                            clstc.TreeNode = directoryNode;
                            clstc.FolderKind = "Folder";
                            folderEntries.Add(clstc);

                            // Status text and the new child are set together inside one Invoke, so
                            // the tree is changed only on the UI thread.
                            if (folderTree.InvokeRequired)
                            {
                                MethodInvoker mi = delegate
                                {
                                    progressForm.prStatus = directory;
                                    parentNode.Nodes.Add(directoryNode);
                                };
                                folderTree.Invoke(mi);
                            }
                            else
                            {
                                progressForm.prStatus = directory;
                                parentNode.Nodes.Add(directoryNode);
                            }

                            // Errors from deeper levels are swallowed here, so one failing
                            // subfolder does not stop its siblings.
                            try
                            {
                                PopulateFolderTreeView(directory, directoryNode);

                            }
                            catch (Exception)
                            {

                            }


                        }
                        catch (UnauthorizedAccessException)
                        {
                            // A folder that cannot be read gets an "Access denied" child under its
                            // parent instead of its own node.
                            folderTree.Invoke(new MethodInvoker(delegate () { parentNode.Nodes.Add("Access denied"); }));
                        }



                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // When the parent itself cannot be listed, a single "Access denied" child is added
                // and none of its subfolders appear.
                folderTree.Invoke(new MethodInvoker(delegate () { parentNode.Nodes.Add("Access denied"); }));
            }

        }

        /// <summary>
        /// Records the root node, shows its path as status, fills the tree beneath it and then
        /// expands and selects the root; any exception ends the step silently.
        /// </summary>
        private void ScanRootFolder(string rootPath, TreeNode rootNode)
        {
            try
            {
                // The root entry gets no FolderKind, unlike entries added by
                // PopulateFolderTreeView, which are marked "Folder".
                clsFolderList rootEntry = new clsFolderList();
                rootEntry.TreeNode = rootNode;
                folderEntries.Add(rootEntry);
                progressForm.prStatus = rootPath;
                if (folderTree.InvokeRequired)
                {
                    MethodInvoker showStatus = delegate
                    {
                        progressForm.prStatus = rootPath;
                    };
                    folderTree.Invoke(showStatus);
                }
                else
                {
                    progressForm.prStatus = rootPath;
                }
                // Runs on the calling thread; PopulateFolderTreeView marshals its own tree changes
                // when needed.
                PopulateFolderTreeView(rootPath, rootNode);
                // The root is expanded and selected only after all child nodes exist, so selection
                // events see the full tree.
                if (folderTree.InvokeRequired)
                {
                    MethodInvoker selectRoot = delegate
                    {
                        if (rootNode != null)
                        {
                            rootNode.Expand();
                            folderTree.SelectedNode = rootNode;
                        }
                    };
                    folderTree.Invoke(selectRoot);
                }
                else if (rootNode != null)
                {
                    rootNode.Expand();
                    folderTree.SelectedNode = rootNode;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Decrypts and decompresses an embedded license text and hands the resulting XML to
        /// Aspose.Email as a stream; on any failure the catch leaves the library without this
        /// license and the scan continues.
        /// </summary>
        private void ApplyAsposeLicense()
        {
            try
            {
                string licenseText = "ASPOSE_LICENSE_PLACEHOLDER";
                Aspose.Email.License asposeLicense = new Aspose.Email.License();
                // The same decrypt then decompress order as software_activation, so the text must
                // have been compressed and then encrypted with matching settings.
                licenseText = DecryptString(licenseText);
                string licenseXml = DecompressBase64(licenseText);
                Stream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(licenseXml));
                licenseStream.Seek(0, SeekOrigin.Begin);
                // The stream is closed right after SetLicense, so the library must read the
                // license during this call.
                asposeLicense.SetLicense(licenseStream);
                licenseStream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the worker's ReportProgress percentage as text and clears the message line;
        /// display errors are shown in a message box.
        /// </summary>
        private void OnScanProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                progressForm.Message = "";
                progressForm.ProgressPercent = e.ProgressPercentage.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs when the folder worker finishes: the form, cursor and message list are restored and
        /// the progress window is closed.
        /// </summary>
        private void OnScanCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                messageList.Enabled = true;
                // Closing progressForm comes last, after the form is re-enabled, so the main
                // window is usable once the progress window goes away.
                progressForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
