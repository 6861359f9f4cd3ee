/*
 * Exports DXL message data to PST and EML files and handles the related form events. CreatePST
 * opens or creates a PST file and keeps it in the shared pstStorage field. AddFolder and
 * initFolder walk and extend folder paths inside that store, so CreatePST must run before them and
 * ReleaseStore after them. OnExportClicked checks the tree selection, sets exportServerName and
 * shows the export dialog; getPSTPath builds the output file name from that name and baseFolder.
 * ConvertToEml turns one DXL record into a multipart MIME file, staging each attachment as a file
 * under tempPath before adding it as a part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;
using System.Diagnostics;
using System.Xml.Linq;
using System.Globalization;
using System.Management;
using DxlMailExtraction;

namespace QuabeNex
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the whole buffer was written; any failure is written to the
        /// console and reported as false. The stream is closed on both paths.
        /// </summary>
        private bool WriteBytesToFile(string path, byte[] data)
        {
            try
            {
                // FileMode.Create replaces an existing file of the same name, so a retry
                // overwrites rather than appends.
                using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    output.Write(data, 0, data.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The failure goes only to the console; callers learn of it from the false return
                // and nothing is shown in the UI.
                Console.WriteLine("Error writing files: {0}", ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// Runs a fixed series of text replacements that strip escape sequences and colour or
        /// highlight styling from a plain-text body; ConvertToEml applies it to "text" bodies just
        /// before they become a text/plain part.
        /// </summary>
        private string CleanMessageText(string msgbody)
        {
            // The pattern is a literal backslash followed by "n", not a newline character, so real
            // line breaks in the text are kept.
            msgbody = msgbody.Replace("\\n", "");
            msgbody = msgbody.Replace("\\r", "");
            // An escaped quote such as \' becomes a plain quote here.
            msgbody = msgbody.Replace("\\'", "'");
            // The value may hold only "#" and letters (IgnoreCase also admits capitals), at most
            // 12 characters, with at most one space after the colon. "background-color: red;" is
            // removed, but a value that contains digits does not match this pattern.
            msgbody = Regex.Replace(msgbody, "background-color:[ ]{0,1}([#a-z]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The shorthand "background:" value may also contain digits, so "background:#fff000;"
            // is removed.
            msgbody = Regex.Replace(msgbody, "background:[ ]{0,1}([#0-9a-z]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // This allows one optional space before the colon as well as after it, e.g.
            // "background : red;".
            msgbody = Regex.Replace(msgbody, "background[ ]{0,1}:[ ]{0,1}([#0-9a-z]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Removes an HTML bgcolor attribute with a double-quoted value, e.g.
            // bgcolor="#FFFFFF"; a single-quoted or unquoted value is kept.
            msgbody = Regex.Replace(msgbody, "bgcolor[ ]{0,1}=\"([#0-9a-z]{0,12})\"", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Longer property names that end in "color", such as "border-color", are left whole.
            msgbody = Regex.Replace(msgbody, "(?<![-\\w])color:[ ]{0,1}([#a-z0-9]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Removes Office highlight styling such as "mso-highlight:yellow;".
            msgbody = Regex.Replace(msgbody, "mso-highlight:[ ]{0,1}([#0-9a-z]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The same highlight property is removed here when a space comes before the colon.
            msgbody = Regex.Replace(msgbody, "mso-highlight[ ]{0,1}:[ ]{0,1}([#0-9a-z]{0,12})\\;", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            msgbody = msgbody.Replace("\\'", "");
            return msgbody;
        }

        /// <summary>
        /// Mouse handler for the attachment list: it opens the clicked attachment's staged copy
        /// from tempPath, and nothing happens when no such file is found.
        /// </summary>
        private void OpenSelectedFile(object sender, MouseEventArgs e)
        {
            // Assumes at least one item is selected; with none, indexing SelectedItems throws
            // ArgumentOutOfRangeException.
            string fileName = attachmentList.SelectedItems[0].Text;
            // The existence check uses Path.Combine, while the launch below joins with a literal
            // backslash; both name the same file only when tempPath does not already end in a
            // separator.
            if (File.Exists(Path.Combine(tempPath, fileName)))
            {
                try
                {
                    Process.Start(tempPath + "\\" + fileName);
                }
                catch (Exception ex)
                {
                    // Only the stack trace is shown, not the exception message.
                    MessageBox.Show(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Recursively counts checked leaf nodes; a node that has children is never counted itself,
        /// whatever its checkbox state. For example, a checked parent with two children, one of
        /// them checked, gives 1. A null collection gives 0.
        /// </summary>
        private int CountCheckedNodes(TreeNodeCollection nodes)
        {
            int count = 0;
            if (nodes != null)
            {
                foreach (TreeNode node in nodes)
                {
                    // A leaf counts only when it is checked.
                    if (node.Nodes.Count == 0 && node.Checked)
                    {
                        count++;
                    }
                    else if (node.Nodes.Count > 0)
                    {
                        // Each branch adds its own leaf count, so the total covers every depth of
                        // the tree.
                        count += CountCheckedNodes(node.Nodes);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Sets the shared pstStorage field to the store at Path, creating a new Unicode-format PST
        /// when no file exists there and otherwise opening the existing file. Path here is the
        /// parameter, which is why the file check is written as System.IO.File.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!System.IO.File.Exists(Path))
            {
                pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                // The second argument opens the existing file so that it can be written.
                pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
            }
            // The display name and the predefined folders are set up only when a non-empty store
            // name is given; with "" the store is left as opened.
            if (PSTStoreName != "")
            {
                pstStorage.Store.ChangeDisplayName(PSTStoreName);
                // Each predefined folder is created with a StandardIpmFolder value given by
                // number. Any exception stops the remaining creations without a report, so the
                // folders after the failing call are not created.
                try
                {
                    pstStorage.CreatePredefinedFolder("Calendar", (Aspose.Email.Storage.Pst.StandardIpmFolder)4);
                    pstStorage.CreatePredefinedFolder("Inbox", (Aspose.Email.Storage.Pst.StandardIpmFolder)5);
                    pstStorage.CreatePredefinedFolder("Contacts", (Aspose.Email.Storage.Pst.StandardIpmFolder)7);
                    pstStorage.CreatePredefinedFolder("Outbox", (Aspose.Email.Storage.Pst.StandardIpmFolder)0);
                    pstStorage.CreatePredefinedFolder(StringTable.StringTable.Get(29524), (Aspose.Email.Storage.Pst.StandardIpmFolder)2);
                    pstStorage.CreatePredefinedFolder(StringTable.StringTable.Get(29540), (Aspose.Email.Storage.Pst.StandardIpmFolder)3);
                    pstStorage.CreatePredefinedFolder(StringTable.StringTable.Get(29564), (Aspose.Email.Storage.Pst.StandardIpmFolder)6);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes the shared store; every exception is swallowed, including the
        /// NullReferenceException thrown when no store was ever opened. The field keeps its
        /// reference after disposal, so CreatePST must be called again before the store is used.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pstStorage.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Export button handler: it needs a tree with at least one checked leaf under the first
        /// root node and then shows the export options dialog modally.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e)
        {
            // With an empty tree there is nothing to export, and the method returns without a
            // message.
            if (folderTree.Nodes.Count == 0)
            {
                return;
            }
            // The cancel flag is cleared before validation, so a stale cancel request from an
            // earlier export does not carry over.
            cancelRequested = false;

            // Only the children of the first root node are counted; checked leaves under any other
            // root node do not count toward the selection.
            if (CountCheckedNodes(folderTree.Nodes[0].Nodes) == 0)
            {
                MessageBox.Show("Select atleast 1 item to export.", "FORMMESSAGE");
                return;
            }

            ExportDialogHandler _exportoption = new ExportDialogHandler();
            _exportoption.OwnerForm = this;
            _exportoption.ExportOptions = new ExportOption();

            _exportoption.ExportOptions.StartPosition = FormStartPosition.CenterParent;
            // exportServerName is set before the dialog opens, because getPSTPath builds the
            // output file name from this field.
            exportServerName = StringTable.StringTable.Get(29686);
            // Closing the dialog calls the handler's OnExportDialogClosed, which is where the
            // export continues.
            _exportoption.ExportOptions.FormClosed += new FormClosedEventHandler(_exportoption.OnExportDialogClosed);
            _exportoption.ExportOptions.ShowDialog();
        }

        /// <summary>
        /// Returns baseFolder\&lt;exportServerName&gt;.pst, or a time-stamped variant when that
        /// file already exists. The second name is returned without its own existence check.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string path = baseFolder + "\\" + exportServerName + ".pst";

            if (System.IO.File.Exists(path))
            {
                // DateTime.Now.ToString() uses the current culture, so the format of the suffix
                // differs between machines.
                var timestamp = System.DateTime.Now.ToString();

                // Only ":", "\", "/" and "-" are removed, so the time 1:05:09 PM becomes "10509
                // PM" in the name; spaces and AM/PM markers stay.
                timestamp = timestamp.Replace(":", "");
                timestamp = timestamp.Replace("\\", "");
                timestamp = timestamp.Replace("/", "");
                timestamp = timestamp.Replace("-", "");

                path = baseFolder + "\\" + exportServerName + timestamp + ".pst";
            }

            return path;
        }

        /// <summary>
        /// Walks folderPath one segment at a time from the store root and creates each segment that
        /// is missing with a container class. It needs pstStorage from CreatePST. It returns the
        /// root folder's full path, not the path of the folder just reached.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {
            // The split uses the platform separator, so "Mail\Work" yields the two segments "Mail"
            // and "Work". A leading separator yields an empty first segment, which is looked up
            // and created like any other name.
            string[] folderArray = folderPath.Split(System.IO.Path.DirectorySeparatorChar);

            // Validate FolderType
            if (FolderType == "calendar" || FolderType == "IPF.Appointment")
            {
                // Short type names are mapped to container class names, and the full class names
                // are accepted as they are. Any other value, including "", passes through
                // unchanged to the default rule below.
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "contact" || FolderType == "IPF.Contact")
            {
                FolderType = "IPF.Contact";
            }
            else if (FolderType == "note" || FolderType == "IPF.StickyNote")
            {
                FolderType = "IPF.StickyNote";
            }
            else if (FolderType == "task" || FolderType == "IPF.Task")
            {
                FolderType = "IPF.Task";
            }
            else if (FolderType == "email" || FolderType == "IPF.Note")
            {
                FolderType = "IPF.Note";
            }

            // Every lookup starts at the root, so folderPath is always taken as an absolute path
            // within the store.
            var currentFolder = pstStorage.RootFolder;
            foreach (string folder in folderArray)
            {
                if (pstStorage != null)
                {
                    try
                    {
                        bool found = false;
                        // The loop does not stop at the first match, so when two child folders
                        // share a display name, the later one is used.
                        foreach (var subfolder in currentFolder.EnumerateFolders())
                        {
                            if (subfolder.DisplayName == folder)
                            {
                                found = true;
                                currentFolder = subfolder;
                            }
                        }
                        // When no child has this name, a new child is created and becomes the
                        // parent for the next segment.
                        if (!found)
                        {
                            // set default type for the folder
                            if (FolderType == "")
                            {
                                if (folder == "Outbox") FolderType = "IPF.Note";
                                else if (folder == "Inbox") FolderType = "IPF.Note";
                                else if (folder == "Calendar") FolderType = "IPF.Appointment";
                                else if (folder == "Contacts") FolderType = "IPF.Contact";
                                else if (folder == "task") FolderType = "IPF.Task";
                                else if (folder == "Notes") FolderType = "IPF.StickyNote";
                                else FolderType = "IPF.Note";
                            }
                            // The class given here is only applied when the folder is new; an
                            // existing folder keeps its own type.
                            currentFolder = currentFolder.AddSubFolder(folder, FolderType);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // The return value does not depend on folderPath.
            return pstStorage.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Builds a multipart/mixed EML from the DXL fields and writes it to mailpath. Any failure
        /// is shown, and mailpath is returned even when no file was written.
        /// </summary>
        private string ConvertToEml(string mailpath, dxlfiledataobject message, bool fillAttachments)
        {
            string filenameandpath = "";
            try
            {
                string sub;
                string to;
                string cc;
                string bcc;
                string date;
                // Each header is read from the DXL by field name. Recipients fall back from "to"
                // to "sendto", and the date falls back from "PostedDate" to "DeliveredDate" when
                // the first field is empty.
                sub = bodyParser.ExtractBody(message.dxldata, "subject");
                bodyParser.ExtractBody(message.dxldata, "toplain");
                to = bodyParser.ExtractBody(message.dxldata, "to");
                if (string.IsNullOrEmpty(to))
                {
                    to = bodyParser.ExtractBody(message.dxldata, "sendto");
                }
                cc = bodyParser.ExtractBody(message.dxldata, "cc");
                bcc = bodyParser.ExtractBody(message.dxldata, "bcc");
                date = bodyParser.ExtractBody(message.dxldata, "PostedDate");
                if (string.IsNullOrEmpty(date))
                {
                    date = bodyParser.ExtractBody(message.dxldata, "DeliveredDate");
                }
                string from;
                from = bodyParser.ExtractBody(message.dxldata, "from");

                string fileName;

                Mime mimemsg = new Mime();
                MimeEntity mailmsg = mimemsg.MainEntity;
                // The To list is always created, while From, Cc and Bcc get a list only when their
                // field is non-empty.
                mailmsg.To = new AddressList();
                to.Trim();
                if (to != "")
                {
                    try
                    {
                        // Recipients are separated by ";" and empty entries are skipped. Each
                        // entry is split on "<": one part is used whole as the address. With more
                        // parts, part 0 is the display name and part 1, with ">" removed, is the
                        // address. For example, "Name <id>" gives the name "Name " (the trailing
                        // space is kept) and the address "id". Any parts after the second are
                        // ignored.
                        var Recipients = Regex.Split(to, ";");
                        foreach (var recipient in Recipients)
                        {
                            if (recipient != "")
                            {
                                var SplitRecipients = Regex.Split(recipient, "<");
                                int RecLength = 0;
                                var emailname = "";
                                var emailid = "";
                                RecLength = SplitRecipients.Length;
                                if (RecLength == 1)
                                {
                                    var address = new MailboxAddress(recipient);
                                    mailmsg.To.Add(address);
                                }
                                else
                                {
                                    if (RecLength > 1)
                                    {
                                        emailname = SplitRecipients[0];
                                        emailid = SplitRecipients[1];
                                        var replacevalue = emailid.Replace(">", "");
                                        emailid = replacevalue;
                                    }
                                    // When the name and the address text are identical, only a
                                    // single value is passed to MailboxAddress.
                                    if (emailname == emailid)
                                    {
                                        var inetaddr = new MailboxAddress(emailname);
                                        mailmsg.To.Add(inetaddr);
                                    }
                                    else
                                    {
                                        var inetaddr = new MailboxAddress(emailname, emailid);
                                        mailmsg.To.Add(inetaddr);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                } // to

                // From, Cc and Bcc are parsed by the same rule as To, each into its own list and
                // each with its own catch, so a failure in one list does not affect the others.
                if (from != "")
                {
                    try
                    {
                        mailmsg.From = new AddressList();
                        from.Trim();
                        var Recipients = Regex.Split(from, ";");
                        foreach (var recipient in Recipients)
                        {
                            if (recipient != "")
                            {
                                var SplitRecipients = Regex.Split(recipient, "<");
                                int RecLength = 0;
                                RecLength = SplitRecipients.Length;
                                if (RecLength == 1)
                                {
                                    var inetFrmaddr1 = new MailboxAddress(recipient);
                                    mailmsg.From.Add(inetFrmaddr1);
                                }
                                else
                                {
                                    var emailname = "";
                                    var emailid = "";
                                    if (RecLength > 1)
                                    {
                                        emailname = SplitRecipients[0];
                                        emailid = SplitRecipients[1];
                                        var replacevalue = emailid.Replace(">", "");
                                        emailid = replacevalue;
                                    }
                                    if (emailname == emailid)
                                    {
                                        var inetFrmaddr = new MailboxAddress(emailname);
                                        mailmsg.From.Add(inetFrmaddr);
                                    }
                                    else
                                    {
                                        var inetFrmaddr = new MailboxAddress(emailname, emailid);
                                        mailmsg.From.Add(inetFrmaddr);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                } // from

                if (cc != "")
                {
                    try
                    {
                        mailmsg.Cc = new AddressList();
                        cc.Trim();
                        var Recipients = Regex.Split(cc, ";");
                        foreach (var recipient in Recipients)
                        {
                            if (recipient != "")
                            {
                                var SplitRecipients = Regex.Split(recipient, "<");
                                int RecLength = 0;
                                RecLength = SplitRecipients.Length;
                                if (RecLength == 1)
                                {
                                    var inetCcaddr1 = new MailboxAddress(recipient);
                                    mailmsg.Cc.Add(inetCcaddr1);
                                }
                                else
                                {
                                    var emailname = "";
                                    var emailid = "";
                                    if (RecLength > 1)
                                    {
                                        emailname = SplitRecipients[0];
                                        emailid = SplitRecipients[1];
                                        var replacevalue = emailid.Replace(">", "");
                                        emailid = replacevalue;
                                    }
                                    if (emailname == emailid)
                                    {
                                        var inetCcaddr = new MailboxAddress(emailname);
                                        mailmsg.Cc.Add(inetCcaddr);
                                    }
                                    else
                                    {
                                        var inetCcaddr = new MailboxAddress(emailname, emailid);
                                        mailmsg.Cc.Add(inetCcaddr);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (bcc != "")
                {
                    try
                    {
                        mailmsg.Bcc = new AddressList();
                        bcc.Trim();
                        var Recipients = Regex.Split(bcc, ";");
                        foreach (var recipient in Recipients)
                        {
                            if (recipient != "")
                            {
                                var SplitRecipients = Regex.Split(recipient, "<");
                                int RecLength = 0;
                                RecLength = SplitRecipients.Length;
                                if (RecLength == 1)
                                {
                                    var inetFrmaddr1 = new MailboxAddress(recipient);
                                    mailmsg.Bcc.Add(inetFrmaddr1);
                                }
                                else
                                {
                                    var emailname = "";
                                    var emailid = "";
                                    if (RecLength > 1)
                                    {
                                        emailname = SplitRecipients[0];
                                        emailid = SplitRecipients[1];
                                        var replacevalue = emailid.Replace(">", "");
                                        emailid = replacevalue;
                                    }
                                    if (emailname == emailid)
                                    {
                                        var inetFrmaddr = new MailboxAddress(emailname);
                                        mailmsg.Bcc.Add(inetFrmaddr);
                                    }
                                    else
                                    {
                                        var inetFrmaddr = new MailboxAddress(emailname, emailid);
                                        mailmsg.Bcc.Add(inetFrmaddr);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (date != null && date != "")
                {
                    try
                    {
                        // DateTime.Parse follows the current culture. A date it cannot read leaves
                        // the header unset, and the message is still written.
                        mailmsg.Date = DateTime.Parse(date);
                    }
                    catch { }
                }
                // A null subject leaves the header unset, while an empty one is set as empty.
                if (sub != null)
                {
                    mailmsg.Subject = sub;
                }
                try
                {
                    // The message is always multipart/mixed; attachments and the body are added
                    // below as child parts.
                    mailmsg.ContentType = MediaType_enum.Multipart_mixed;
                    var count = message.Attachments.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if (message.Attachments[j].filename != null)
                        {
                            // The stored name is reduced to a bare file name: "/" characters are
                            // removed and only the text after the last "\" or ":" is kept, so
                            // "C:\docs\a.pdf" becomes "a.pdf". A name of "." or ".." becomes
                            // empty.
                            fileName = message.Attachments[j].filename;
                            fileName = fileName.Replace("/", "");
                            fileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', ':' }) + 1);
                            if (fileName == "." || fileName == "..")
                            {
                                fileName = "";
                            }
                            // The name is joined to tempPath without a separator, so tempPath must
                            // end in one for the file to land inside that folder.
                            string FilePath = tempPath + fileName;

                            try
                            {
                                if (message.Attachments[j].filedata != null)
                                {
                                    // Attachments without data get no temp file. Any file already
                                    // at that path, for example one from an earlier message with
                                    // the same name, is then read by DataFromFile below.
                                    WriteBytesToFile(FilePath, message.Attachments[j].filedata);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                filenameandpath = Path.GetFileName(FilePath);
                                // Each attachment becomes its own base64 application/octet-stream
                                // part, named by its file name alone.
                                MimeEntity attachment = mailmsg.ChildEntities.Add();
                                attachment.ContentType = MediaType_enum.Application_octet_stream;
                                attachment.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachment.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachment.ContentDisposition_FileName = filenameandpath;
                                // The part is read from the temp file. If writing that file
                                // failed, DataFromFile fails and the attachment is dropped with a
                                // message.
                                attachment.DataFromFile(FilePath);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                catch
                {

                }
                try
                {
                    if (fillAttachments == true)
                    {
                        // The body parts are read only when fillAttachments is true; otherwise the
                        // message carries headers and attachments only.
                        message.Body = bodyParser.ExtractMessageBodies(message.dxldata, "richtext");
                        // A single body part is created before the loop and reused, so each
                        // matching body entry overwrites the type and data of the one before. For
                        // example, a richtext entry followed by a text entry leaves a text/plain
                        // part.
                        MimeEntity bodypart = mailmsg.ChildEntities.Add();

                        List<messageBody> objmsg = null;
                        objmsg = message.Body;
                        foreach (var obj in objmsg)
                        {
                            if (obj.messagetype == "richtext")
                            {
                                var rchtxt = new DxlBodyExtractor();
                                // Rich text is cleaned first, and whitespace-only results are
                                // skipped after trimming.
                                var namehtml = rchtxt.CleanText(obj.MessageBody.ToString());
                                if (!string.IsNullOrEmpty(namehtml))
                                {
                                    namehtml = namehtml.Trim();
                                    // A 7bit rich text entry only has its stored body cleared; the
                                    // body part is left unchanged.
                                    if (obj.encoding == "7bit")
                                    {
                                        obj.MessageBody = "";
                                    }
                                    else
                                    {
                                        // Cleaned rich text becomes an inline HTML part encoded as
                                        // quoted-printable.
                                        bodypart.ContentType = MediaType_enum.Text_html;
                                        bodypart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                                        bodypart.ContentDisposition = ContentDisposition_enum.Inline;
                                        bodypart.DataText = namehtml;
                                    }
                                }
                            }
                            else if (obj.messagetype == "strtext")
                            {
                                if (!string.IsNullOrEmpty(obj.MessageBody))
                                {
                                    if (!string.IsNullOrEmpty(obj.encoding))
                                    {
                                        // Only "base64" bodies are decoded before use; any other
                                        // encoding value, and a missing one, gives the same
                                        // text/plain part with the text as stored.
                                        if (obj.encoding == "base64")//BASE64
                                        {
                                            bodypart.ContentType = MediaType_enum.Text_plain;
                                            bodypart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                                            bodypart.ContentDisposition = ContentDisposition_enum.Inline;
                                            bodypart.DataText = DecodeBase64(obj.MessageBody);
                                        }
                                        else
                                        {
                                            //No enoding need to handle
                                            bodypart.ContentType = MediaType_enum.Text_plain;
                                            bodypart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                                            bodypart.ContentDisposition = ContentDisposition_enum.Inline;
                                            bodypart.DataText = obj.MessageBody;
                                        }
                                    }
                                    else
                                    {
                                        bodypart.ContentType = MediaType_enum.Text_plain;
                                        bodypart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                                        bodypart.ContentDisposition = ContentDisposition_enum.Inline;
                                        bodypart.DataText = obj.MessageBody;
                                    }
                                }
                            }
                            else if (obj.messagetype == "text")
                            {
                                // Plain "text" bodies are run through CleanMessageText, and the
                                // cleaned text is also written back into the message object.
                                obj.MessageBody = CleanMessageText(obj.MessageBody);
                                bodypart.ContentType = MediaType_enum.Text_plain;
                                bodypart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                                bodypart.ContentDisposition = ContentDisposition_enum.Inline;
                                bodypart.DataText = obj.MessageBody;
                            }
                        }

                    }
                }
                catch
                {

                }
                // The file is written even when the address, attachment or body steps failed,
                // because each of those blocks swallows its own exceptions.
                mimemsg.ToFile(mailpath);

            }

            catch (Exception ex)
            {
                // Only failures outside the inner handlers reach this point, for example in field
                // extraction or while writing the file; the user sees the message text.
                MessageBox.Show(ex.Message);
            }
            return mailpath;
        }

        /// <summary>
        /// Resolves FolderPath one segment at a time from the store root, creating each missing
        /// folder without a container class, and returns the deepest folder reached. It returns
        /// null when pstStorage is null, because reading RootFolder then throws into the outer
        /// catch.
        /// </summary>
        public Aspose.Email.Storage.Pst.FolderInfo initFolder(string FolderPath)
        {
            Aspose.Email.Storage.Pst.FolderInfo currentFolder = null;
            try
            {
                string[] folderArray = FolderPath.Split(System.IO.Path.DirectorySeparatorChar);
                currentFolder = pstStorage.RootFolder;
                foreach (string folder in folderArray)
                {
                    if (pstStorage != null)
                    {
                        try
                        {
                            bool found = false;
                            // As in AddFolder, the last child with a matching display name wins.
                            foreach (var subfolder in currentFolder.EnumerateFolders())
                            {
                                if (subfolder.DisplayName == folder)
                                {
                                    found = true;
                                    currentFolder = subfolder;
                                }
                            }
                            // If a lookup or a creation throws, the inner catch keeps
                            // currentFolder at the last folder reached, and the following segments
                            // are resolved under it.
                            if (!found)
                            {
                                currentFolder = currentFolder.AddSubFolder(folder);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return currentFolder;
        }
    }
}
