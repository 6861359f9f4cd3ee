/*
 * Exports the checked folders of the folder tree on a BackgroundWorker thread. Each DXL file at
 * the top level of those folders becomes PST items, or MSG, ICS, vCard, EML, EMLX or HTML files,
 * or part of one MBOX file. ExportFoldersInBackground picks one ExportDxlTo* method by comparing
 * exportFileName with string-table entries. Each of those methods walks folderEntries, loads
 * documents through LoadDxlDocument, sorts them by doctype into contact, calendar, task or mail,
 * and builds Aspose MAPI objects with the Create* helpers. Progress and tree state reach the UI
 * thread through RunOnUi, and shared fields such as baseFolder, lastError, activationMessage and
 * the PST folder handles are read or set along the way.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace QuabeNex
{
    using StringTable = global::StringTable.StringTable;
    public partial class Form1 : Form
    {

        #region Export

        /// <summary>
        /// DoWork handler, so this body runs on the worker thread and touches UI controls only
        /// through Invoke or RunOnUi. Whether the export succeeds or throws, a page is then written
        /// under tempPath and shown in webBrowser, and the folder tree is enabled again.
        /// Thread.Sleep(500) delays all of this by half a second.
        /// </summary>
        private void ExportFoldersInBackground(object sender, DoWorkEventArgs e)
        {
            // The as cast gives null when the event was raised by something other than a
            // BackgroundWorker; the result is kept in folderWorker for other members.
            folderWorker = sender as BackgroundWorker;
            Thread.Sleep(500);

            // On the worker thread InvokeRequired is true, so the message and the disabled state
            // are applied by ShowTrailMessageAndDisableTree on the UI thread. The else branch sets
            // them directly for a call that is already on the UI thread.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(new MethodInvoker(ShowTrailMessageAndDisableTree));
            }
            else
            {
                // trailMessage1 gets entry 30026 only when activationMessage equals entry 17802
                // exactly; in every other case it is cleared.
                if (activationMessage == StringTable.Get(17802))
                {
                    progressForm.trailMessage1 = StringTable.Get(30026);
                }
                else
                {
                    progressForm.trailMessage1 = "";
                }
                folderTree.Enabled = false;
            }

            try
            {
                // exportFileName is compared with the entries in turn, and the first match wins.
                // Entries 30434 and 30444 both select MSG output. A name that matches none of them
                // exports nothing, yet the Process.Start call below still runs.
                if (exportFileName == StringTable.Get(30214))
                {
                    ExportDxlToPst();
                }
                else if (exportFileName == StringTable.Get(30434) || exportFileName == StringTable.Get(30444))
                {
                    ExportDxlToMsg();
                }
                else if (exportFileName == StringTable.Get(30474))
                {
                    ExportDxlToIcs();
                }
                else if (exportFileName == StringTable.Get(30540))
                {
                    ExportDxlToVcf();
                }
                else if (exportFileName == StringTable.Get(30562))
                {
                    ExportDxlToEml();
                }
                else if (exportFileName == StringTable.Get(30572))
                {
                    ExportDxlToEmlx();
                }
                else if (exportFileName == StringTable.Get(30598))
                {
                    ExportDxlToMbox();
                }
                else if (exportFileName == StringTable.Get(12040))
                {
                    ExportDxlToHtml();
                }

                // ReleaseStore follows only the PST export, the one path that opened a store
                // through CreatePST.
                if (exportFileName == StringTable.Get(30214))
                {
                    ReleaseStore();
                }
                // Process.Start receives baseFolder as the output location. It is inside the try,
                // so a failure here is shown like an export failure.
                Process.Start(baseFolder);
            }
            catch (Exception ex)
            {
                // An exception that escapes an export method, such as one from CreatePST,
                // AddFolder or CreateOutputDirectory, ends the export here with its message shown.
                // The page below is still written.
                MessageBox.Show(ex.Message);
            }

            // The page path is tempPath joined directly with entry 28304, with no separator added.
            // Any earlier file at that path is deleted first.
            string pagePath = tempPath + StringTable.Get(28304);
            if (File.Exists(pagePath))
            {
                File.Delete(pagePath);
            }
            // Because append is false and the encoding is UTF-8, the file ends up holding only
            // entry 30682.
            using (StreamWriter pageWriter = new StreamWriter(pagePath, false, Encoding.UTF8))
            {
                pageWriter.Write(StringTable.Get(30682));
                pageWriter.Close();
            }

            // This runs on the UI thread and the worker waits for it. The path check guards the
            // browser navigation, and the tree is re-enabled whatever happened above.
            RunOnUi(delegate
            {
                if (pagePath != "" && File.Exists(pagePath))
                {
                    webBrowser.Url = new Uri(pagePath);
                }
                folderTree.Enabled = true;
            });
        }

        /// <summary>
        /// Writes the checked folders into one PST created at getPSTPath(baseFolder). Each folder
        /// gets a PST folder at its tree path with lastError removed. Contacts, calendar items and
        /// tasks go into subfolders whose paths are that relative path plus a table entry, and
        /// every other document becomes a message in the folder itself. The shared fields
        /// rootFolder, inboxFolder, sentFolder and taskFolder hold the current target folders
        /// between iterations.
        /// </summary>
        private void ExportDxlToPst()
        {
            CreatePST(getPSTPath(baseFolder), exportServerName);
            // folderEntries is walked in order and unchecked tree nodes are skipped. A node's
            // FullPath is used directly as the file system directory to list.
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                // Every occurrence of lastError is removed from the tree path, not only a leading
                // one. string.Replace throws for a null or empty oldValue, so lastError must hold
                // text here and in CreateOutputDirectory.
                string relativePath = folderPath.Replace(lastError, "");
                // AddFolder and initFolder run outside the try below. An exception from them
                // leaves this method and ends the whole export in ExportFoldersInBackground.
                AddFolder(relativePath, StringTable.Get(19366));
                rootFolder = initFolder(relativePath);
                try
                {
                    // GetFiles lists only the top level of the folder. A missing or unreadable
                    // folder is shown by the outer catch and the next folder continues.
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    // An empty folder is skipped before any progress is shown, although its PST
                    // folder was already added above.
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    // The maximum counts every file in the folder, including files the extension
                    // filter below skips, so the bar can stop short of its end.
                    ShowFolderProgress(files.Length, StringTable.Get(30224) + folderPath);
                    // count numbers the items converted in this folder only. It starts again at
                    // zero for the next folder, which also restarts the limit check.
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        // Only files whose Extension equals entry 24944 are read. The !=
                        // comparison is ordinal and case-sensitive, so the same extension in other
                        // casing is skipped.
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            // LoadDxlDocument gives null for unparsed, empty or excluded
                            // documents, which are skipped without raising count.
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null)
                            {
                                continue;
                            }

                            // doctype is tested against contact, then calendar, then task.
                            // Anything else falls to the message branch, so each loaded document
                            // lands in exactly one branch.
                            if (IsContactDocType(dxl.doctype))
                            {
                                string contactsPath = relativePath + StringTable.Get(30266);
                                // The contacts subfolder is added and inboxFolder reassigned only
                                // when rootFolder's full path does not contain the contacts path,
                                // compared in lower case. Otherwise inboxFolder keeps the folder
                                // set by an earlier pass.
                                if (!rootFolder.RetrieveFullPath().ToLower().Contains(contactsPath.ToLower()))
                                {
                                    AddFolder(contactsPath, StringTable.Get(29930));
                                    inboxFolder = initFolder(contactsPath);
                                }
                                // In this branch count rises after the subfolder step, so the
                                // subfolder can already exist when the limit ends the loop. The
                                // calendar and task branches raise count first.
                                count++;
                                // Because count rises before the check, items 1 to 30 are
                                // converted and the 31st ends this folder's loop when the limit
                                // applies. The next checked folder starts again from zero.
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                // Contact failures are shown in a message box and the loop
                                // continues, as are calendar and task failures below.
                                try
                                {
                                    MapiContact contact = CreateMapiContact(dxl);
                                    inboxFolder.AddMapiMessageItem(contact);
                                    ShowItemProgress(count, StringTable.Get(30286) + contact.Subject);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            else if (IsCalendarDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                string calendarPath = relativePath + StringTable.Get(30324);
                                // The calendar subfolder follows the same containment rule as the
                                // contacts one, with sentFolder as its handle.
                                if (!rootFolder.RetrieveFullPath().ToLower().Contains(calendarPath.ToLower()))
                                {
                                    AddFolder(calendarPath, StringTable.Get(29732));
                                    sentFolder = initFolder(calendarPath);
                                }
                                try
                                {
                                    MapiCalendar calendar = CreateMapiCalendar(dxl);
                                    sentFolder.AddMapiMessageItem(calendar);
                                    ShowItemProgress(count, StringTable.Get(30286) + calendar.Subject);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            else if (IsTaskDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                string taskPath = relativePath + StringTable.Get(30346);
                                if (!rootFolder.RetrieveFullPath().ToLower().Contains(taskPath.ToLower()))
                                {
                                    // The task subfolder is added with entry 18480 as its type,
                                    // the same entry IsTaskDocType compares doctype with.
                                    AddFolder(taskPath, StringTable.Get(18480));
                                    taskFolder = initFolder(taskPath);
                                }
                                try
                                {
                                    MapiTask task = CreateMapiTask(dxl);
                                    taskFolder.AddMapiMessageItem(task);
                                    ShowItemProgress(count, StringTable.Get(30386) + task.Subject);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            else
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                // This branch has no inner catch. A failure in CreateMapiMessage
                                // or AddMessage is dropped by the empty catch below with no
                                // message shown, and the loop moves to the next file.
                                MapiMessage message = CreateMapiMessage(count, dxl);
                                rootFolder.AddMessage(message);
                                ShowItemProgress(count, StringTable.Get(30386) + message.Subject);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves each document of the checked folders as its own MSG file in a mirror of the folder
        /// under baseFolder. Contacts, calendar items, tasks and messages all go into the same
        /// directory with extension entry 30462. Of all failures, only contact failures are shown;
        /// failures of the other kinds are dropped.
        /// </summary>
        private void ExportDxlToMsg()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                // The output directory is made before the folder is listed, so a checked folder
                // that is empty or unreadable still leaves an empty directory. The call sits
                // outside the try, so a failure to create it ends the whole export.
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    ShowFolderProgress(files.Length, StringTable.Get(30224) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null)
                            {
                                continue;
                            }

                            if (IsContactDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiContact contact = CreateMapiContact(dxl);
                                    try
                                    {
                                        // A failing save is shown and progress still advances.
                                        // That includes a null subject, which throws inside
                                        // GetItemFileName because the call sits in this try.
                                        contact.Save(GetItemFileName(outputDir, contact.Subject, count, StringTable.Get(30462)), ContactSaveFormat.Msg);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                    ShowItemProgress(count, StringTable.Get(30286) + contact.Subject);
                                }
                                catch (Exception ex)
                                {
                                    // Reached when CreateMapiContact throws. Nothing is saved and
                                    // progress is not moved for that item, although count has
                                    // already risen.
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            else if (IsCalendarDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiCalendar calendar = CreateMapiCalendar(dxl);
                                    try
                                    {
                                        // A failed calendar save is dropped without a message, and
                                        // progress still advances for the item.
                                        calendar.Save(GetItemFileName(outputDir, calendar.Subject, count, StringTable.Get(30462)), AppointmentSaveFormat.Msg);
                                    }
                                    catch
                                    {
                                    }
                                    ShowItemProgress(count, StringTable.Get(30386) + calendar.Subject);
                                }
                                catch
                                {
                                }
                            }
                            else if (IsTaskDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiTask task = CreateMapiTask(dxl);
                                    try
                                    {
                                        // Tasks follow the calendar pattern: a failed save is
                                        // dropped silently and progress is still reported.
                                        task.Save(GetItemFileName(outputDir, task.Subject, count, StringTable.Get(30462)), TaskSaveFormat.Msg);
                                    }
                                    catch
                                    {
                                    }
                                    ShowItemProgress(count, StringTable.Get(30386) + task.Subject);
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                // CreateMapiMessage sits outside the inner try, so if it fails,
                                // both the save and the progress step are skipped through the
                                // empty catch further out.
                                MapiMessage message = CreateMapiMessage(count, dxl);
                                try
                                {
                                    message.Save(GetItemFileName(outputDir, message.Subject, count, StringTable.Get(30462)), SaveOptions.DefaultMsg);
                                }
                                catch
                                {
                                }
                                ShowItemProgress(count, StringTable.Get(30386) + message.Subject);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes only the calendar documents of the checked folders, each as an ICS file with
        /// extension entry 30528. Other documents are dropped before count rises, so the limit
        /// counts calendar items only.
        /// </summary>
        private void ExportDxlToIcs()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    // This status text uses entry 30484, while most of the other exports use
                    // 30224.
                    ShowFolderProgress(files.Length, StringTable.Get(30484) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null || !IsCalendarDocType(dxl.doctype))
                            {
                                continue;
                            }
                            count++;
                            if (IsTrialLimitReached(count))
                            {
                                break;
                            }
                            try
                            {
                                MapiCalendar calendar = CreateMapiCalendar(dxl);
                                try
                                {
                                    // The subject becomes part of the file name, and a failed save
                                    // is dropped without a message.
                                    calendar.Save(GetItemFileName(outputDir, calendar.Subject, count, StringTable.Get(30528)), AppointmentSaveFormat.Ics);
                                }
                                catch
                                {
                                }
                                ShowItemProgress(count, StringTable.Get(30286) + calendar.Subject);
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes only contact documents, each as a vCard file with extension entry 30550, and
        /// other types do not count toward the limit. A failure while building a contact is shown;
        /// a failed save is dropped and progress still advances.
        /// </summary>
        private void ExportDxlToVcf()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    ShowFolderProgress(files.Length, StringTable.Get(30224) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null || !IsContactDocType(dxl.doctype))
                            {
                                continue;
                            }
                            count++;
                            if (IsTrialLimitReached(count))
                            {
                                break;
                            }
                            try
                            {
                                MapiContact contact = CreateMapiContact(dxl);
                                try
                                {
                                    // The vCard file lands in the mirrored directory under a name
                                    // built from subject and count.
                                    contact.Save(GetItemFileName(outputDir, contact.Subject, count, StringTable.Get(30550)), ContactSaveFormat.VCard);
                                }
                                catch
                                {
                                }
                                ShowItemProgress(count, StringTable.Get(30286) + contact.Subject);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes every mail document as an EML file with extension entry 30422 through
        /// SaveOptions.DefaultEml. A mail document is any loaded document that is not a contact,
        /// calendar item or task.
        /// </summary>
        private void ExportDxlToEml()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    ShowFolderProgress(files.Length, StringTable.Get(30224) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null || !IsMailDocType(dxl.doctype))
                            {
                                continue;
                            }
                            count++;
                            if (IsTrialLimitReached(count))
                            {
                                break;
                            }
                            // Each message is first built through a temporary EML file in the
                            // system temp folder, named from count, and only then saved again into
                            // the output directory.
                            MapiMessage message = CreateMapiMessage(count, dxl);
                            try
                            {
                                message.Save(GetItemFileName(outputDir, message.Subject, count, StringTable.Get(30422)), SaveOptions.DefaultEml);
                            }
                            catch
                            {
                            }
                            ShowItemProgress(count, StringTable.Get(30386) + message.Subject);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Works like the EML export, but saves with MailMessageSaveType.EmlxFormat under extension
        /// entry 30584, and its folder status uses entry 30484.
        /// </summary>
        private void ExportDxlToEmlx()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    ShowFolderProgress(files.Length, StringTable.Get(30484) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null || !IsMailDocType(dxl.doctype))
                            {
                                continue;
                            }
                            count++;
                            if (IsTrialLimitReached(count))
                            {
                                break;
                            }
                            MapiMessage message = CreateMapiMessage(count, dxl);
                            try
                            {
                                message.Save(GetItemFileName(outputDir, message.Subject, count, StringTable.Get(30584)), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                            }
                            catch
                            {
                            }
                            ShowItemProgress(count, StringTable.Get(30386) + message.Subject);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Collects every mail document of the checked folders into one file at baseFolder plus
        /// entry 30610, creating or overwriting it. Each message is saved as EML to its temporary
        /// path and read back whole. The text is appended after a separator line made of entry
        /// 30652 and the message's DeliveryTime.
        /// </summary>
        private void ExportDxlToMbox()
        {
            string mboxPath = baseFolder + StringTable.Get(30610);
            // The writer stays open for the whole loop, so each folder's messages follow the
            // previous folder's in the same file. If the constructor throws, nothing is exported
            // and the error reaches ExportFoldersInBackground.
            using (StreamWriter mboxWriter = new StreamWriter(mboxPath))
            {
                foreach (clsFolderList folderEntry in folderEntries)
                {
                    if (!folderEntry.TreeNode.Checked)
                    {
                        continue;
                    }
                    try
                    {
                        // No output directory is made in this export. Apart from the mbox file,
                        // the only files written are the temporary EML files, one per message.
                        FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                        if (files.Length == 0)
                        {
                            continue;
                        }
                        ShowFolderProgress(files.Length, StringTable.Get(30224) + folderEntry.TreeNode.FullPath);
                        int count = 0;
                        foreach (FileInfo file in files)
                        {
                            if (file.Extension != StringTable.Get(24944))
                            {
                                continue;
                            }
                            try
                            {
                                dxlfiledataobject dxl = LoadDxlDocument(file);
                                if (dxl == null || !IsMailDocType(dxl.doctype))
                                {
                                    continue;
                                }
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                string emlPath;
                                // The out value is the path ConvertToEml returned for this
                                // message. Saving to it replaces that file with the message as it
                                // stands after ApplyBodiesToMessage. Since count restarts in each
                                // folder, later folders reuse the same temporary names.
                                MapiMessage message = CreateMapiMessage(count, dxl, out emlPath);
                                try
                                {
                                    message.Save(emlPath, SaveOptions.DefaultEml);
                                    string content;
                                    using (StreamReader emlReader = new StreamReader(emlPath))
                                    {
                                        content = emlReader.ReadToEnd();
                                    }
                                    // The separator is written only after both the save and the
                                    // read have succeeded. A message that fails at either step
                                    // adds nothing to the mbox.
                                    mboxWriter.WriteLine(StringTable.Get(30652) + message.DeliveryTime);
                                    mboxWriter.Write(content);
                                    // WriteLine of Environment.NewLine writes two line breaks,
                                    // leaving a blank line between a message's text and the next
                                    // separator.
                                    mboxWriter.WriteLine(Environment.NewLine);
                                }
                                catch
                                {
                                }
                                ShowItemProgress(count, StringTable.Get(30286) + message.Subject);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                mboxWriter.Close();
            }
        }

        /// <summary>
        /// Saves mail documents as HTML with extension entry 30668, while contacts go out as vCard,
        /// calendar items as ICS and tasks as MSG, all in the mirrored folder. Contacts and
        /// calendar items move the progress value. Tasks and messages only change the status text,
        /// so the bar does not advance for them.
        /// </summary>
        private void ExportDxlToHtml()
        {
            foreach (clsFolderList folderEntry in folderEntries)
            {
                if (!folderEntry.TreeNode.Checked)
                {
                    continue;
                }
                string folderPath = folderEntry.TreeNode.FullPath;
                string outputDir = CreateOutputDirectory(folderPath);
                try
                {
                    FileInfo[] files = new DirectoryInfo(folderEntry.TreeNode.FullPath).GetFiles();
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    ShowFolderProgress(files.Length, StringTable.Get(30224) + folderPath);
                    int count = 0;
                    foreach (FileInfo file in files)
                    {
                        if (file.Extension != StringTable.Get(24944))
                        {
                            continue;
                        }
                        try
                        {
                            dxlfiledataobject dxl = LoadDxlDocument(file);
                            if (dxl == null)
                            {
                                continue;
                            }

                            if (IsContactDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiContact contact = CreateMapiContact(dxl);
                                    try
                                    {
                                        // Contacts use the same vCard format and extension entry
                                        // as ExportDxlToVcf.
                                        contact.Save(GetItemFileName(outputDir, contact.Subject, count, StringTable.Get(30550)), ContactSaveFormat.VCard);
                                    }
                                    catch
                                    {
                                    }
                                    ShowItemProgress(count, StringTable.Get(30386) + contact.Subject);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            else if (IsCalendarDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiCalendar calendar = CreateMapiCalendar(dxl);
                                    try
                                    {
                                        calendar.Save(GetItemFileName(outputDir, calendar.Subject, count, StringTable.Get(30528)), AppointmentSaveFormat.Ics);
                                    }
                                    catch
                                    {
                                    }
                                    ShowItemProgress(count, StringTable.Get(30386) + calendar.Subject);
                                }
                                catch
                                {
                                }
                            }
                            else if (IsTaskDocType(dxl.doctype))
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                try
                                {
                                    MapiTask task = CreateMapiTask(dxl);
                                    try
                                    {
                                        // Tasks are saved as MSG with extension entry 30462, the
                                        // same as in ExportDxlToMsg.
                                        task.Save(GetItemFileName(outputDir, task.Subject, count, StringTable.Get(30462)), TaskSaveFormat.Msg);
                                    }
                                    catch
                                    {
                                    }
                                    ShowItemStatus(StringTable.Get(30386) + task.Subject);
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                count++;
                                if (IsTrialLimitReached(count))
                                {
                                    break;
                                }
                                MapiMessage message = CreateMapiMessage(count, dxl);
                                try
                                {
                                    // Only this branch produces HTML, through
                                    // SaveOptions.DefaultHtml.
                                    message.Save(GetItemFileName(outputDir, message.Subject, count, StringTable.Get(30668)), SaveOptions.DefaultHtml);
                                }
                                catch
                                {
                                }
                                ShowItemStatus(StringTable.Get(30386) + message.Subject);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion Export

        #region Export helpers

        /// <summary>
        /// Runs action on the thread that owns folderTree. Control.Invoke blocks the worker until
        /// the UI thread has run it, so the values set inside are in place when this returns.
        /// Called on the UI thread, the action runs directly.
        /// </summary>
        private void RunOnUi(MethodInvoker action)
        {
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Sets the bar maximum and the status text together on the UI thread. The export methods
        /// call this once per non-empty folder, before its items.
        /// </summary>
        private void ShowFolderProgress(int maximum, string status)
        {
            RunOnUi(delegate
            {
                progressForm.ProgressMaximumValue = maximum;
                progressForm.prStatus = status;
            });
        }

        /// <summary>
        /// Sets the bar position to value, which the callers pass as the count of items handled in
        /// the current folder, together with the status text.
        /// </summary>
        private void ShowItemProgress(int value, string status)
        {
            RunOnUi(delegate
            {
                progressForm.ProgressValue = value;
                progressForm.prStatus = status;
            });
        }

        /// <summary>
        /// Changes only the status text and leaves the bar position as it was.
        /// </summary>
        private void ShowItemStatus(string status)
        {
            RunOnUi(delegate
            {
                progressForm.prStatus = status;
            });
        }

        /// <summary>
        /// Returns true once count exceeds 30 while activationMessage differs from entry 18070;
        /// when the two are equal it is always false and no limit applies. Example: with a
        /// differing activationMessage, counts 1 to 30 give false and 31 gives true.
        /// </summary>
        private bool IsTrialLimitReached(int count)
        {
            return activationMessage != StringTable.Get(18070) && count > 30;
        }

        /// <summary>
        /// Joins baseFolder, entry 29466 and the tree path with lastError removed. It then replaces
        /// every entry 30454 in the whole result, including inside baseFolder, with entry 29466.
        /// Directory.CreateDirectory creates any missing parents and does nothing when the
        /// directory already exists.
        /// </summary>
        private string CreateOutputDirectory(string folderPath)
        {
            string outputDir = baseFolder + StringTable.Get(29466) + folderPath.Replace(lastError, "");
            outputDir = outputDir.Replace(StringTable.Get(30454), StringTable.Get(29466));
            Directory.CreateDirectory(outputDir);
            return outputDir;
        }

        /// <summary>
        /// Each of four table entries in the subject is replaced by entry 4986. The result is
        /// outputDir, entry 29466, the cleaned subject, index and extension, with nothing between
        /// subject and index. Example: subject Budget with index 3 gives outputDir plus entry 29466
        /// plus Budget3 plus the extension. The index keeps two items with one subject apart, as
        /// Budget1 and Budget2.
        /// </summary>
        private string GetItemFileName(string outputDir, string subject, int index, string extension)
        {
            string cleanSubject = subject.Replace(StringTable.Get(5378), StringTable.Get(4986))
                                         .Replace(StringTable.Get(29466), StringTable.Get(4986))
                                         .Replace(StringTable.Get(5440), StringTable.Get(4986))
                                         .Replace(StringTable.Get(5202), StringTable.Get(4986));
            return outputDir + StringTable.Get(29466) + cleanSubject + index.ToString() + extension;
        }

        /// <summary>
        /// Returns the parsed document or null. A null result from the parser and a document with
        /// no dxldata entries both give null. A missing doctype is set to entry 18580 before the
        /// exclusion check, so that entry decides how such documents are handled.
        /// </summary>
        private dxlfiledataobject LoadDxlDocument(FileInfo file)
        {
            dxlfiledataobject dxl = bodyParser.ReadDxlFile(file.FullName);
            if (dxl == null || dxl.dxldata.Count == 0)
            {
                return null;
            }
            if (dxl.doctype == null)
            {
                dxl.doctype = StringTable.Get(18580);
            }
            if (IsExcludedDocType(dxl.doctype))
            {
                return null;
            }
            return dxl;
        }

        /// <summary>
        /// Compares the lowercased doctype with six entries, so this test ignores the case of
        /// doctype, using the current culture's lowercasing. The contact, calendar and task tests
        /// below compare exact strings instead.
        /// </summary>
        private static bool IsExcludedDocType(string doctype)
        {
            string lowerType = doctype.ToLower();
            return lowerType == StringTable.Get(24956)
                || lowerType == StringTable.Get(24970)
                || lowerType == StringTable.Get(25006)
                || lowerType == StringTable.Get(25024)
                || lowerType == StringTable.Get(25038)
                || lowerType == StringTable.Get(25060);
        }

        /// <summary>
        /// A doctype counts as a contact when it equals entry 18464 or entry 11628 exactly, case
        /// included.
        /// </summary>
        private static bool IsContactDocType(string doctype)
        {
            return doctype == StringTable.Get(18464) || doctype == StringTable.Get(11628);
        }

        /// <summary>
        /// A calendar document has a doctype equal to entry 28326 or entry 18322.
        /// </summary>
        private static bool IsCalendarDocType(string doctype)
        {
            return doctype == StringTable.Get(28326) || doctype == StringTable.Get(18322);
        }

        private static bool IsTaskDocType(string doctype)
        {
            return doctype == StringTable.Get(18480);
        }

        /// <summary>
        /// Mail is whatever is left: any doctype that matches none of the three tests counts, so an
        /// unknown type is exported as a message.
        /// </summary>
        private static bool IsMailDocType(string doctype)
        {
            return !IsContactDocType(doctype) && !IsCalendarDocType(doctype) && !IsTaskDocType(doctype);
        }

        /// <summary>
        /// Looks up the field named by table entry keyId in the document's dxldata through
        /// bodyParser.ExtractBody. The Create* methods call this once per property they fill.
        /// </summary>
        private string ReadDxlField(dxlfiledataobject dxl, int keyId)
        {
            return bodyParser.ExtractBody(dxl.dxldata, StringTable.Get(keyId));
        }

        /// <summary>
        /// Builds a contact from the document field by field. A field that comes back null or empty
        /// leaves that property at its MapiContact default. A document with none of the fields
        /// yields an empty contact that still carries an events set.
        /// </summary>
        private MapiContact CreateMapiContact(dxlfiledataobject dxl)
        {
            MapiContact contact = new MapiContact();

            string displayName = ReadDxlField(dxl, 25316);
            if (!string.IsNullOrEmpty(displayName))
            {
                contact.NameInfo.DisplayName = displayName;
            }

            string company = ReadDxlField(dxl, 25122);
            string jobTitle = ReadDxlField(dxl, 25434);
            // ProfessionalInfo is replaced with a new set holding company and job title only when
            // company is non-empty. The ProfessionalInfo assignments that follow write into
            // whichever set is current at that point.
            if (!string.IsNullOrEmpty(company))
            {
                contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(company, jobTitle);
            }
            if (!string.IsNullOrEmpty(jobTitle))
            {
                contact.ProfessionalInfo.Profession = jobTitle;
            }

            string department = ReadDxlField(dxl, 25492);
            if (!string.IsNullOrEmpty(department))
            {
                contact.ProfessionalInfo.DepartmentName = department;
            }

            string office = ReadDxlField(dxl, 25558);
            if (!string.IsNullOrEmpty(office))
            {
                contact.ProfessionalInfo.OfficeLocation = office;
            }

            string assistant = ReadDxlField(dxl, 25616);
            if (!string.IsNullOrEmpty(assistant))
            {
                contact.ProfessionalInfo.Assistant = assistant;
            }

            string manager = ReadDxlField(dxl, 25678);
            if (!string.IsNullOrEmpty(manager))
            {
                contact.ProfessionalInfo.ManagerName = manager;
            }

            string spouse = ReadDxlField(dxl, 25732);
            if (!string.IsNullOrEmpty(spouse))
            {
                contact.PersonalInfo.SpouseName = spouse;
            }

            string children = ReadDxlField(dxl, 25782);
            if (!string.IsNullOrEmpty(children))
            {
                // Children are split on single spaces, so Ann Bob gives the two entries Ann and
                // Bob. A double space yields an empty entry between them.
                contact.PersonalInfo.Children = children.Split(' ');
            }

            string businessPhone = ReadDxlField(dxl, 25840);
            if (!string.IsNullOrEmpty(businessPhone))
            {
                contact.Telephones.BusinessTelephoneNumber = businessPhone;
            }

            string businessFax = ReadDxlField(dxl, 25934);
            if (!string.IsNullOrEmpty(businessFax))
            {
                contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
            }

            string mobilePhone = ReadDxlField(dxl, 26040);
            if (!string.IsNullOrEmpty(mobilePhone))
            {
                contact.Telephones.MobileTelephoneNumber = mobilePhone;
            }

            string assistantPhone = ReadDxlField(dxl, 26126);
            if (!string.IsNullOrEmpty(assistantPhone))
            {
                contact.Telephones.AssistantTelephoneNumber = assistantPhone;
            }

            string primaryPhone = ReadDxlField(dxl, 26204);
            if (!string.IsNullOrEmpty(primaryPhone))
            {
                contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
            }

            string homeFax = ReadDxlField(dxl, 26274);
            if (!string.IsNullOrEmpty(homeFax))
            {
                contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
            }

            string personalHomePage = ReadDxlField(dxl, 26372);
            if (!string.IsNullOrEmpty(personalHomePage))
            {
                contact.PersonalInfo.PersonalHomePage = personalHomePage;
            }

            string workPostalCode = ReadDxlField(dxl, 26426);
            if (!string.IsNullOrEmpty(workPostalCode))
            {
                contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
            }

            string workCountry = ReadDxlField(dxl, 26488);
            if (!string.IsNullOrEmpty(workCountry))
            {
                contact.PhysicalAddresses.WorkAddress.Country = workCountry;
            }

            string homePostalCode = ReadDxlField(dxl, 26566);
            if (!string.IsNullOrEmpty(homePostalCode))
            {
                contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
            }

            string homeCountry = ReadDxlField(dxl, 26604);
            if (!string.IsNullOrEmpty(homeCountry))
            {
                contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
            }

            string homeAddress = ReadDxlField(dxl, 26816);
            if (!string.IsNullOrEmpty(homeAddress))
            {
                contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
            }

            string fileUnder = ReadDxlField(dxl, 26886);
            if (!string.IsNullOrEmpty(fileUnder))
            {
                contact.NameInfo.FileUnder = fileUnder;
            }

            string business2Phone = ReadDxlField(dxl, 26944);
            if (!string.IsNullOrEmpty(business2Phone))
            {
                contact.Telephones.Business2TelephoneNumber = business2Phone;
            }

            string homePhone = ReadDxlField(dxl, 27010);
            if (!string.IsNullOrEmpty(homePhone))
            {
                contact.Telephones.HomeTelephoneNumber = homePhone;
            }

            string home2Phone = ReadDxlField(dxl, 27076);
            if (!string.IsNullOrEmpty(home2Phone))
            {
                contact.Telephones.Home2TelephoneNumber = home2Phone;
            }

            string pager = ReadDxlField(dxl, 27142);
            if (!string.IsNullOrEmpty(pager))
            {
                contact.Telephones.PagerTelephoneNumber = pager;
            }

            string lastName = ReadDxlField(dxl, 27316);
            if (!string.IsNullOrEmpty(lastName))
            {
                contact.NameInfo.Surname = lastName;
            }

            string initials = ReadDxlField(dxl, 27362);
            if (!string.IsNullOrEmpty(initials))
            {
                contact.NameInfo.Initials = initials;
            }

            string workStreet = ReadDxlField(dxl, 27478);
            if (!string.IsNullOrEmpty(workStreet))
            {
                contact.PhysicalAddresses.WorkAddress.Street = workStreet;
            }

            string workCity = ReadDxlField(dxl, 27580);
            if (!string.IsNullOrEmpty(workCity))
            {
                contact.PhysicalAddresses.WorkAddress.City = workCity;
            }

            string workState = ReadDxlField(dxl, 27646);
            if (!string.IsNullOrEmpty(workState))
            {
                contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
            }

            string homeStreet = ReadDxlField(dxl, 27716);
            if (!string.IsNullOrEmpty(homeStreet))
            {
                contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
            }

            string homeCity = ReadDxlField(dxl, 27794);
            if (!string.IsNullOrEmpty(homeCity))
            {
                contact.PhysicalAddresses.HomeAddress.City = homeCity;
            }

            string homeState = ReadDxlField(dxl, 27836);
            if (!string.IsNullOrEmpty(homeState))
            {
                contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
            }

            string nickname = ReadDxlField(dxl, 25100);
            if (!string.IsNullOrEmpty(nickname))
            {
                contact.NameInfo.Nickname = nickname;
            }

            string workAddress = ReadDxlField(dxl, 27922);
            if (!string.IsNullOrEmpty(workAddress))
            {
                contact.PhysicalAddresses.WorkAddress.Address = workAddress;
            }

            string middleName = ReadDxlField(dxl, 28008);
            if (!string.IsNullOrEmpty(middleName))
            {
                contact.NameInfo.MiddleName = middleName;
            }

            string emailAddress = ReadDxlField(dxl, 28086);
            if (!string.IsNullOrEmpty(emailAddress))
            {
                // The same value fills both the display name and the address of the first e-mail
                // entry.
                contact.ElectronicAddresses.Email1.DisplayName = emailAddress;
                contact.ElectronicAddresses.Email1.EmailAddress = emailAddress;
            }

            string businessHomePage = ReadDxlField(dxl, 28156);
            if (!string.IsNullOrEmpty(businessHomePage))
            {
                contact.PersonalInfo.BusinessHomePage = businessHomePage;
            }

            string note = ReadDxlField(dxl, 28242);
            // The note is trimmed before the empty check, so a note of only whitespace leaves Body
            // unset. A kept note passes through CleanHtmlText before it is stored.
            note = note.Trim();
            if (!string.IsNullOrEmpty(note))
            {
                contact.Body = CleanHtmlText(note);
            }

            // Birthday and anniversary are parsed with DateTime.Parse under the current culture. A
            // value it cannot read is dropped, and the other date is still tried.
            MapiContactEventPropertySet events = new MapiContactEventPropertySet();
            try
            {
                string birthday = ReadDxlField(dxl, 26658);
                string anniversary = ReadDxlField(dxl, 27204);
                if (birthday != null && birthday != "")
                {
                    try
                    {
                        events.Birthday = DateTime.Parse(birthday);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (anniversary != null && anniversary != "")
                {
                    try
                    {
                        events.WeddingAnniversary = DateTime.Parse(anniversary);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            // Events is assigned even when neither date was set.
            contact.Events = events;

            return contact;
        }

        /// <summary>
        /// Builds an appointment from the start, end, busy, subject and location fields. Each
        /// setter has its own try, so a bad value only leaves that property at its default. Bodies
        /// are then added by ApplyBodiesToCalendar.
        /// </summary>
        private MapiCalendar CreateMapiCalendar(dxlfiledataobject dxl)
        {
            MapiCalendar calendar = new MapiCalendar();

            string startDate = ReadDxlField(dxl, 28346);
            if (!string.IsNullOrEmpty(startDate))
            {
                try
                {
                    calendar.StartDate = DateTime.Parse(startDate);
                }
                catch
                {
                }
            }

            string endDate = ReadDxlField(dxl, 28424);
            if (!string.IsNullOrEmpty(endDate))
            {
                try
                {
                    calendar.EndDate = DateTime.Parse(endDate);
                }
                catch
                {
                }
            }

            // The field value is not parsed: any non-empty value sets BusyStatus to Busy, and an
            // empty one leaves the default.
            string busyStatus = ReadDxlField(dxl, 28584);
            if (!string.IsNullOrEmpty(busyStatus))
            {
                try
                {
                    calendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                }
                catch
                {
                }
            }

            string subject = ReadDxlField(dxl, 12344);
            if (!string.IsNullOrEmpty(subject))
            {
                try
                {
                    calendar.Subject = subject;
                }
                catch
                {
                }
            }

            // Location reads entry 25558, the same entry CreateMapiContact uses for the office
            // location.
            string location = ReadDxlField(dxl, 25558);
            if (!string.IsNullOrEmpty(location))
            {
                try
                {
                    calendar.Location = location;
                }
                catch
                {
                }
            }

            ApplyBodiesToCalendar(calendar, dxl);
            return calendar;
        }

        /// <summary>
        /// Builds a task from start date, due date and subject, each guarded like the calendar
        /// fields, then adds bodies through ApplyBodiesToTask. Start date and subject read the same
        /// entries, 28346 and 12344, that CreateMapiCalendar uses.
        /// </summary>
        private MapiTask CreateMapiTask(dxlfiledataobject dxl)
        {
            MapiTask task = new MapiTask();

            string startDate = ReadDxlField(dxl, 28346);
            if (!string.IsNullOrEmpty(startDate))
            {
                try
                {
                    task.StartDate = DateTime.Parse(startDate);
                }
                catch
                {
                }
            }

            string dueDate = ReadDxlField(dxl, 30360);
            if (!string.IsNullOrEmpty(dueDate))
            {
                try
                {
                    task.DueDate = DateTime.Parse(dueDate);
                }
                catch
                {
                }
            }

            string subject = ReadDxlField(dxl, 12344);
            if (!string.IsNullOrEmpty(subject))
            {
                try
                {
                    task.Subject = subject;
                }
                catch
                {
                }
            }

            ApplyBodiesToTask(task, dxl);
            return task;
        }

        /// <summary>
        /// Serves callers that do not need the temporary path; the temporary EML file is still
        /// created.
        /// </summary>
        private MapiMessage CreateMapiMessage(int index, dxlfiledataobject dxl)
        {
            string emlPath;
            return CreateMapiMessage(index, dxl, out emlPath);
        }

        /// <summary>
        /// Builds the message by a round trip through EML. ConvertToEml writes the document to a
        /// temporary file, MailMessage.Load reads it back, and MapiMessage.FromMailMessage converts
        /// it with Unicode string properties before ApplyBodiesToMessage adds bodies. The starting
        /// name is the system temp folder, index and entry 30422, so index 7 gives that folder plus
        /// 7 plus the extension.
        /// </summary>
        private MapiMessage CreateMapiMessage(int index, dxlfiledataobject dxl, out string emlPath)
        {
            emlPath = Path.GetTempPath() + index.ToString() + StringTable.Get(30422);
            // emlPath takes the value ConvertToEml returns. That is the path loaded below and
            // handed back through the out parameter.
            emlPath = ConvertToEml(emlPath, dxl, false);

            MailMessage mailMessage = MailMessage.Load(emlPath);
            MapiMessage message = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
            ApplyBodiesToMessage(message, dxl);
            return message;
        }

        #endregion Export helpers
    }

}
