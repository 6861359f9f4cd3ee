/*
 * Fills the message list for the folder picked in the tree view. Picking a folder either shows the
 * header list already cached on its folder entry, or starts a background worker that reads each
 * .dxl file in the folder's directory. For each accepted document type the worker builds a header,
 * adds it to the list view and, once the loop finishes, stores the parsed files and headers on the
 * folder entry for later picks. A progress window tracks the scan, and its Cancel event asks the
 * running workers to stop. Work on the worker thread reaches controls through Invoke, and small
 * helpers for dates, directory clearing, Base64 and item text follow.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Policy;
using System.Net.NetworkInformation;
namespace QuabeNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Restores the default cursor, turns the folder tree back on and closes the progress
        /// window; any error while doing so is shown in a message box rather than thrown.
        /// </summary>
        private void OnLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Default;
                folderTree.Enabled = true;
                progressForm.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Raised by the progress window's Canceled event wired up in OnFolderSelected. CancelAsync
        /// only sets CancellationPending, so the scan stops at the next file check in LoadMessages,
        /// not at once.
        /// </summary>
        private void OnLoadCanceled(object sender, EventArgs e)
        {

            // Cancel the asynchronous operation.
            if (exportWorker != null)
                if (exportWorker.WorkerSupportsCancellation == true)
                {
                    cancelRequested = true;
                    // Stop the background worker.
                    exportWorker.CancelAsync();
                }

            if (loadWorker != null)
                if (loadWorker.WorkerSupportsCancellation == true)
                {
                    cancelRequested = true;
                    // Stop the background worker.
                    loadWorker.CancelAsync();
                }

            // The window closes even when neither worker exists or supports cancellation.
            progressForm.Close();
            // Close the modeless form.


        }

        private void OnFolderSelected(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The handler does nothing unless isBusy is set.
                if (!isBusy)
                    return;
                TreeNode selectedNode = folderTree.SelectedNode;
                selectedFolderPath = "";
                string sPath1 = selectedNode.FullPath;

                selectedFolder = null;
                // Finds the folder entry by comparing node references and stops at the first
                // match; with no match selectedFolder stays null and nothing below runs.
                foreach (clsFolderList item in folderEntries)
                {
                    if (item.TreeNode == selectedNode)
                    {

                        selectedFolder = item;
                        break;

                    }
                }

                if (selectedFolder != null)
                {

                    // The list view and both collections are emptied first so rows from the folder
                    // shown before never mix with the new ones.
                    messageList.ClearObjects(); // Clear objects before adding
                    this.messageHeaders = new List<clsMessageHeader>();
                    this.dxlFiles = new List<dxlfiledataobject>();
                    // A folder whose cached list is missing or empty is scanned again on every
                    // pick, so a folder with no accepted documents is re-read each time.
                    if (selectedFolder.MessageHeaderList == null || selectedFolder.MessageHeaderList.Count == 0)
                    {
                        // A new worker is made for each scan, so the handlers below belong to this
                        // instance only and do not pile up on a reused one.
                        exportWorker = new BackgroundWorker
                        {
                            WorkerReportsProgress = true,
                            WorkerSupportsCancellation = true
                        };



                        exportWorker.DoWork += ScanFolderFiles;
                        exportWorker.RunWorkerCompleted += OnScanCompleted;
                        exportWorker.ProgressChanged += OnScanProgressChanged;


                        if (!exportWorker.IsBusy)
                        {

                            // The progress window must exist before RunWorkerAsync, because
                            // LoadMessages sets its maximum, value and status from the worker
                            // thread.
                            progressForm = new AlertForm();
                            progressForm.StartPosition = FormStartPosition.CenterScreen;
                            progressForm.Canceled += new EventHandler<EventArgs>(this.OnLoadCanceled);
                            progressForm.Show();

                            exportWorker.RunWorkerAsync();
                        }
                    }

                    else
                    {
                        // The cached path runs on the UI thread, and the tree is locked only while
                        // AddObjects adds the stored headers.
                        folderTree.Enabled = false;
                        messageList.AddObjects(selectedFolder.MessageHeaderList);
                        folderTree.Enabled = true;
                    }
                        

                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread, so the tree is locked and unlocked through Invoke.
        /// LoadMessages catches its own errors and returns on cancel, so the tree is unlocked and
        /// expanded in every case.
        /// </summary>
        private void ScanFolderFiles(object sender, DoWorkEventArgs e)
        {
            if (folderTree.InvokeRequired)
                folderTree.Invoke(new MethodInvoker(delegate () { folderTree.Enabled = false; }));
            else
                folderTree.Enabled = false;
            
            // Load Emails in list - start
            LoadMessages(selectedFolder);
            if (folderTree.InvokeRequired)
                folderTree.Invoke(new MethodInvoker(delegate () { folderTree.Enabled = true; folderTree.ExpandAll(); }));
            else
            {
                folderTree.Enabled = true;
                folderTree.ExpandAll();
            }
        }
        /// <summary>
        /// Uses the tree node's FullPath as the directory path. Only when the loop ends without a
        /// cancel does the folder entry receive the new file and header lists; a missing or empty
        /// directory leaves it unchanged.
        /// </summary>
        private void LoadMessages(clsFolderList folder)
        {
            try
            {
                if (Directory.Exists(folder.TreeNode.FullPath))
                {
                    this.dxlFiles = new List<dxlfiledataobject>();
                    DirectoryInfo folderObj = new DirectoryInfo(folder.TreeNode.FullPath);
                    if (folderObj.GetFiles().Count() > 0)
                    {
                        // The maximum is the count of every file plus one, not just .dxl files: a
                        // directory of ten files gives a maximum of eleven.
                        if (folderTree.InvokeRequired)
                            folderTree.Invoke(new MethodInvoker(delegate () { progressForm.ProgressMaximumValue = folderObj.GetFiles().Count() + 1; progressForm.prStatus = "Loading ListofEmails: " + folder.TreeNode.FullPath + "  ..."; }));
                        else
                        {
                            progressForm.ProgressMaximumValue = folderObj.GetFiles().Count() + 1;
                            progressForm.prStatus = "Loading ListofEmails: " + folder.TreeNode.FullPath + "  ...";
                        }


                        if (folderObj.GetFiles().Count() > 0)
                        {
                            // emailCounter counts only accepted documents and serves both as the
                            // zero-based message number and as the progress value. With five files
                            // of which three are accepted, the numbers are 0, 1 and 2 and the
                            // status ends at 3/5.
                            int emailCounter = 0;

                            int totalEmailCount = folderObj.GetFiles().Count();
                            foreach (FileInfo fl in folderObj.GetFiles())
                            {
                                // A cancel from the progress window ends the scan, and the folder
                                // keeps no cached list.
                                if (exportWorker.CancellationPending)
                                    return;

                                string s_extension = fl.Extension;
                                // The extension is lower-cased first, so ".DXL" also matches;
                                // other files are skipped and never counted.
                                if (s_extension.ToLower() == ".dxl")
                                {

                                    try
                                    {
                                        clsMessageHeader ovalue = new clsMessageHeader();

                                        dxlfiledataobject ofLoad = new dxlfiledataobject();
                                        // The new object is replaced by the parser's result; a
                                        // null result or one with no data items is skipped without
                                        // a header.
                                        ofLoad = bodyParser.ReadDxlFile(fl.FullName);
                                        if (ofLoad != null) 
                                        {
                                            if (ofLoad.dxldata.Count > 0)
                                            {
                                                if (ofLoad.doctype == null)
                                                    ofLoad.doctype = "email";

                                                // Only documents of these six types, compared
                                                // case-insensitively, get a header and are added to
                                                // the list. A missing type was just set to "email",
                                                // so a file with no type is listed as mail.
                                                if ((ofLoad.doctype.ToLower() == "email") ||
                                                     (ofLoad.doctype.ToLower() == "note") ||
                                                     (ofLoad.doctype.ToLower() == "task") ||
                                                     (ofLoad.doctype.ToLower() == "calendar") ||
                                                     (ofLoad.doctype.ToLower() == "contact") ||
                                                    (ofLoad.doctype.ToLower() == "posteddocument"))
                                                {
                                                    try
                                                    {

                                                        // The file object is added before any field is read,
                                                        // so if extraction below throws, the message is
                                                        // shown and the partly filled header is still added
                                                        // to the list after the catch.
                                                        dxlFiles.Add(ofLoad);//add the DXL message object in a list
                                                        string from = "";
                                                        string cc = "";
                                                        string subject = "";
                                                        string to = "";
                                                        string timesent = "";

                                                        subject = bodyParser.ExtractBody(ofLoad.dxldata, "subject");
                                                        bodyParser.ExtractBody(ofLoad.dxldata, "Delivered");



                                                        // to is still empty here, so SendTo is always read,
                                                        // and EnrollmentAddressee is tried only when SendTo
                                                        // gives nothing.
                                                        if (string.IsNullOrEmpty(to))
                                                        {
                                                            to = bodyParser.ExtractBody(ofLoad.dxldata, "SendTo");
                                                        }

                                                        if (string.IsNullOrEmpty(to))
                                                        {
                                                            to = bodyParser.ExtractBody(ofLoad.dxldata, "EnrollmentAddressee");
                                                        }


                                                        // PostedDate is preferred and Date is the fallback;
                                                        // the text is stored on the header as is, without
                                                        // parsing.
                                                        timesent = bodyParser.ExtractBody(ofLoad.dxldata, "PostedDate");

                                                        if (string.IsNullOrEmpty(timesent))
                                                        {
                                                            timesent = bodyParser.ExtractBody(ofLoad.dxldata, "Date");
                                                        }

                                                        bodyParser.ExtractBody(ofLoad.dxldata, "Body");

                                                        cc = bodyParser.ExtractBody(ofLoad.dxldata, "CopyTo");


                                                        from = bodyParser.ExtractBody(ofLoad.dxldata, "From");


                                                        // The full body is kept on the file object, not on
                                                        // the header shown in the list.
                                                        ofLoad.Body =bodyParser.ExtractMessageBodies(ofLoad.dxldata, "body");

                                                       



                                                        // The header is marked as having attachments if any
                                                        // attachment entry has a non-null file name.
                                                        ovalue.HasAttachment = false;
                                                        for (int fvi = ofLoad.Attachments.Count, fvv = 0; fvv < fvi; fvv++)
                                                        {
                                                            if (ofLoad.Attachments[fvv].filename != null)
                                                            {
                                                                ovalue.HasAttachment = true;


                                                            }


                                                        }

                                                        ovalue.cPath = fl.FullName;
                                                        ovalue.szTYPE = ofLoad.doctype;
                                                        ovalue.MessageNumber = emailCounter;
                                                        ovalue.Date = timesent.ToString();



                                                        // For these two type names, compared
                                                        // case-sensitively, the sender and subject come from
                                                        // AuthorNameAndAddress and Subject instead of From
                                                        // and subject.
                                                        if (ofLoad.doctype == "WorkflowNotification" || ofLoad.doctype == "Trip")
                                                        {
                                                            string author = bodyParser.ExtractBody(ofLoad.dxldata, "AuthorNameAndAddress");
                                                            string itemSubject = bodyParser.ExtractBody(ofLoad.dxldata, "Subject");

                                                            ovalue.From = author;
                                                            ovalue.Subject = itemSubject;
                                                        }


                                                        else
                                                        {
                                                            ovalue.From = from;
                                                            ovalue.Subject = subject;

                                                        }

                                                        ovalue.To = to;

                                                        ovalue.Cc = cc;





                                                    }
                                                    catch (Exception exxx)
                                                    {
                                                        MessageBox.Show(exxx.Message);
                                                    }





                                                    // The row is added on the UI thread while the
                                                    // progress value still holds the count before this
                                                    // document.
                                                    if (messageList.InvokeRequired)
                                                        messageList.Invoke(new MethodInvoker(delegate ()
                                                        {
                                                            progressForm.ProgressValue = emailCounter;
                                                            messageList.AddObject(ovalue);

                                                        }));
                                                    else
                                                    {
                                                        progressForm.ProgressValue = emailCounter;
                                                        messageList.AddObject(ovalue);
                                                    }
                                                    // The header is added to the shared list on the
                                                    // worker thread, and the counter is raised after
                                                    // that, so the status below shows the one-based
                                                    // count.
                                                    this.messageHeaders.Add(ovalue);
                                                    emailCounter++;
                                                    // LoadEmails - update UI;
                                                    if (folderTree.InvokeRequired)
                                                        folderTree.Invoke(new MethodInvoker(delegate ()
                                                        {
                                                            progressForm.ProgressValue = emailCounter;
                                                            progressForm.prStatus = "Rendering TO UI " + emailCounter.ToString() + "/" + totalEmailCount.ToString() + " " + fl.FullName + "  ...";
                                                        }));
                                                    else
                                                    {
                                                        progressForm.ProgressValue = emailCounter;
                                                        progressForm.prStatus = "Rendering TO UI " + emailCounter.ToString() + "/" + totalEmailCount.ToString() + " " + fl.FullName + "  ...";
                                                    }

                                                }
                                            }
                                        }





                                    }
                                    catch (Exception exxx)
                                    {
                                        MessageBox.Show(exxx.Message);
                                    }



                                }

                            }
                        }
                        // Reached only after the loop ends, since a cancel returns before it; an
                        // interrupted folder stays uncached and is scanned again on its next pick.
                        folder.MessageList = this.dxlFiles;
                        folder.MessageHeaderList = this.messageHeaders;
                    }

                }

            }
            catch (Exception exxx)
            {
                MessageBox.Show(exxx.Message);
            }
        }

        /// <summary>
        /// Only the first match of the pattern, not the whole string, is given to DateTime.TryParse
        /// under the current culture. When nothing matches or parsing fails, the current time is
        /// returned, so a caller cannot tell a parsed date from the fallback.
        /// </summary>
        private DateTime ParseMessageDate(string s)
        {
            string expregex = @"(\d*[:/]\d*[:/]\d*[]\d*[:/]\d*[]\w*\s?\w*)|(\d*[-]\d*[-]\d*[]\d*[:/]\d*[:/]\d*)";
            Match getDateTime = Regex.Match(s, expregex, RegexOptions.IgnoreCase);
            if (getDateTime.Success)
            {
                string sdatetime = getDateTime.Value.ToString();
                if (DateTime.TryParse(sdatetime, out DateTime resultDate))
                {
                    return resultDate;
                }
                else
                    return DateTime.Now;
            }
            else
                return DateTime.Now;


        }

        /// <summary>
        /// Deletes all files, then empties each subdirectory by recursion before deleting it,
        /// because DirectoryInfo.Delete without the recursive flag needs an empty directory. The
        /// folder itself is kept.
        /// </summary>
        private void DeleteDirectoryContents(string folderPath)
        {
            try
            {
                DirectoryInfo d2 = new DirectoryInfo(folderPath);

                foreach (FileInfo prnt in d2.GetFiles())
                {
                    prnt.Delete();
                } //Deletes all files in the folder

                // Each call has its own catch, so a failure deep inside is swallowed there; the
                // caller then goes on to d.Delete, which fails on the non-empty directory and
                // silently ends the caller's loop too.
                foreach (DirectoryInfo d in d2.GetDirectories())
                {
                    DeleteDirectoryContents(d.FullName);
                    d.Delete();
                }
            }
            catch (Exception)
            {

            }


        }
        /// <summary>
        /// Throws FormatException when the input is not valid Base64; the decoded bytes are read as
        /// UTF-8 text.
        /// </summary>
        private string DecodeBase64(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Returns an empty string whatever text is passed in.
        /// </summary>
        private string GetBlankText(string sText)
        {
            string sVar = "";

            return sVar;
        }

        /// <summary>
        /// Returns "Not known" for null; otherwise the value must be an object array with a
        /// non-null first element. A value of another type throws InvalidCastException, an empty
        /// array throws IndexOutOfRangeException, and a null first element throws
        /// NullReferenceException.
        /// </summary>
        private static string GetFirstItemText(object val)
        {
            if (val == null)
                return "Not known";
            else
            {
                val.GetType();
                object[] obja = ((object[])val);
                return obja[0].ToString();
            }


        }
    }
}
