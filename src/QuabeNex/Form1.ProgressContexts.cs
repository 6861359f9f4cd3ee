/*
 * Nested holder classes on Form1 carry shared state for progress reporting, and most of them
 * expose one method that copies that state into the form's progressForm as a maximum, a current
 * value or a status line. Holders that share an object, such as a counter, folder name or folder
 * list, see one another's changes, so each method shows whatever the holder contains at the moment
 * it runs. Status text is always a StringTable entry followed by a path, folder name, count or
 * item subject. ExportDialogHandler reacts to the export dialog closing by storing the chosen
 * options on the form, then creating, wiring and starting a BackgroundWorker behind a new progress
 * form. BrowserPageLoader points webBrowser at an existing file and then re-enables folderTree.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;


namespace QuabeNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The form and the tree folder one folder's export works on.
        /// </summary>
        private sealed class ExportContext
        {
            /// <summary>
            /// Form whose progressForm and messageList the export progress objects update.
            /// </summary>
            public Form1 owner;
            /// <summary>
            /// Folder being exported; its TreeNode supplies the path shown in status text.
            /// </summary>
            public clsFolderList folder;
        }
        /// <summary>
        /// Sets the progress bar range and the status line for one folder from the folder count in
        /// this object and the folder stored in the shared ExportContext.
        /// </summary>
        private sealed class FileCountContext
        {
            public Form1.ExportContext Context;
            /// <summary>
            /// Number of folders; the maximum is set one higher, so a FolderCount of 4 gives a
            /// maximum of 5.
            /// </summary>
            public int FolderCount;
            public void UpdateFolderProgress()
            {
                Context.owner.progressForm.ProgressMaximumValue = FolderCount + 1;
                // TreeNode.FullPath throws InvalidOperationException when the node is not in a
                // TreeView, so the folder's node must still be attached to a tree when this runs.
                Context.owner.progressForm.prStatus = StringTable.StringTable.Get(24890) + Context.folder.TreeNode.FullPath + StringTable.StringTable.Get(24936);
            }
        }
        /// <summary>
        /// Counters shared by reference between FileLoopContext and MessageContext, so a count
        /// raised in one is seen by the other.
        /// </summary>
        private sealed class ProgressContext
        {
            public int ProcessedCount;
            public int TotalCount;
        }
        /// <summary>
        /// Reports file-by-file export progress by reading the shared counters and the file being
        /// written.
        /// </summary>
        private sealed class FileLoopContext
        {
            public Form1.ProgressContext Counts;
            public Form1.FileCountContext FolderState;
            public Form1.ExportContext Context;
            /// <summary>
            /// File currently being written; its FullName ends the status line.
            /// </summary>
            public System.IO.FileInfo OutputFile;
            public void UpdateFileProgress()
            {
                // The value is the raw processed count, and nothing here checks it against the
                // maximum set elsewhere.
                Context.owner.progressForm.ProgressValue = Counts.ProcessedCount;
                // Builds the status line as prefix, processed count, separator, total, another
                // separator and the full output path, so 3 of 10 writing a file shows "3", then
                // "10", then that file's path between the StringTable pieces.
                Context.owner.progressForm.prStatus = StringTable.StringTable.Get(25148) + Counts.ProcessedCount.ToString() + StringTable.StringTable.Get(5202) + Counts.TotalCount.ToString() + StringTable.StringTable.Get(25190) + OutputFile.FullName + StringTable.StringTable.Get(24936);
            }
        }
        /// <summary>
        /// Pushes the current count to the progress bar and then adds one parsed message header to
        /// the visible message list.
        /// </summary>
        private sealed class MessageContext
        {
            public Form1.FileLoopContext MessageProgress;
            public Form1.ProgressContext Counts;
            public Form1.FileCountContext FolderState;
            public Form1.ExportContext Context;
            public clsMessageHeader MessageHeader;
            /// <summary>
            /// Runs two steps in order: the progress value first, then the list addition.
            /// </summary>
            public void AddMessageToList()
            {
                Context.owner.progressForm.ProgressValue = Counts.ProcessedCount;
                ((BrightIdeasSoftware.ObjectListView)Context.owner.messageList).AddObject(MessageHeader);
            }
        }
        /// <summary>
        /// Holds the options chosen in an export dialog and the form that will run the export once
        /// the dialog closes.
        /// </summary>
        private sealed class ExportDialogHandler
        {
            public ExportOption ExportOptions;
            public Form1 OwnerForm;
            /// <summary>
            /// Its signature fits a FormClosed handler, so it runs when the options dialog closes.
            /// </summary>
            public void OnExportDialogClosed(object o, System.Windows.Forms.FormClosedEventArgs arg)
            {
                // Nothing starts when no options are held or the user cancelled the dialog.
                if (ExportOptions != null && !ExportOptions.CancelProcess)
                {
                    try
                    {
                        // The mode and destination are copied onto the form before the worker
                        // starts, so ExportFoldersInBackground can read them from the form.
                        OwnerForm.exportFileName = ExportOptions.export_mode;
                        OwnerForm.baseFolder = ExportOptions.destinationPath;
                        // A fresh worker replaces the form's previous loadWorker reference, and
                        // the three handlers below attach only to this new instance.
                        OwnerForm.loadWorker = new System.ComponentModel.BackgroundWorker();
                        // Progress reporting must be on, or ReportProgress would throw instead of
                        // raising ProgressChanged for OnScanProgressChanged.
                        OwnerForm.loadWorker.WorkerReportsProgress = true;
                        // Cancellation support lets the Canceled handler wired below ask the
                        // worker to stop.
                        OwnerForm.loadWorker.WorkerSupportsCancellation = true;

                        OwnerForm.loadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OwnerForm.OnLoadCompleted);
                        OwnerForm.loadWorker.ProgressChanged += new ProgressChangedEventHandler(OwnerForm.OnScanProgressChanged);
                        // DoWork runs ExportFoldersInBackground on a thread-pool thread once
                        // RunWorkerAsync is called.
                        OwnerForm.loadWorker.DoWork += new DoWorkEventHandler(OwnerForm.ExportFoldersInBackground);

                        if (!OwnerForm.loadWorker.IsBusy)
                        {
                            // Each run gets a new AlertForm, and the status update methods in this
                            // file write to it through progressForm.
                            OwnerForm.progressForm = new AlertForm();
                            OwnerForm.progressForm.StartPosition = FormStartPosition.CenterScreen;
                            OwnerForm.progressForm.Canceled += new EventHandler<EventArgs>(OwnerForm.OnLoadCanceled);
                            OwnerForm.progressForm.Show();
                            // Started last, after the progress form is shown, so the form exists
                            // before any progress is reported.
                            OwnerForm.loadWorker.RunWorkerAsync();
                        }
                    }
                    catch
                    { }
                    // Clearing the options makes a later call of this handler fall through the
                    // null check and start nothing.
                    ExportOptions = null;
                }
            }
        }
        /// <summary>
        /// Loads a file into the embedded browser and unlocks the folder tree; the per-format
        /// progress holders below reach the form through this object.
        /// </summary>
        private sealed class BrowserPageLoader
        {
            public string PagePath;
            public Form1 OwnerForm;
            public void LoadPage()
            {
                // An empty path or a file that does not exist leaves the browser page unchanged;
                // File.Exists also returns false for null.
                if (PagePath != "" && System.IO.File.Exists(PagePath))
                {
                    OwnerForm.webBrowser.Url = new System.Uri(PagePath);
                }
                // The tree is re-enabled whether or not a page was loaded.
                OwnerForm.folderTree.Enabled = true;
            }
        }
        private sealed class FolderContext
        {
            /// <summary>
            /// Folder name shared by reference with the progress and item update objects.
            /// </summary>
            public string StatusMessage;
        }
        /// <summary>
        /// Sets the bar maximum and a folder status line from the shared FolderContext; the same
        /// pattern repeats below for the directory, ICS, folder-path, EML, EMLX, folder-tree and
        /// ExportOptions groups.
        /// </summary>
        private sealed class ProgressContext2
        {
            public Form1.FolderContext StatusHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateProgressMaximum()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + StatusHolder.StatusMessage;
            }
        }
        /// <summary>
        /// Item counter shared by reference, so update objects read its current value rather than a
        /// copy.
        /// </summary>
        private sealed class CounterContext
        {
            public int Value;
        }
        private sealed class ContactItemUpdate
        {
            public Form1.CounterContext ValueHolder;
            public Form1.ProgressContext2 ProgressState;
            public Form1.FolderContext StatusHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiContact Contact;
            /// <summary>
            /// Reads the shared counter when called, so the bar shows the count at that moment, and
            /// appends the contact's subject to the status prefix.
            /// </summary>
            public void UpdateContactItem()
            {
                Page.OwnerForm.progressForm.ProgressValue = ValueHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(42452) + Contact.Subject;
            }
        }
        private sealed class CalendarItemUpdate
        {
            public Form1.CounterContext ValueHolder;
            public Form1.ProgressContext2 ProgressState;
            public Form1.FolderContext StatusHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiCalendar Calendar;
            /// <summary>
            /// Same pattern as the contact update, with a different StringTable prefix and the
            /// calendar item's subject.
            /// </summary>
            public void UpdateCalendarItem()
            {
                Page.OwnerForm.progressForm.ProgressValue = ValueHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30286) + Calendar.Subject;
            }
        }
        private sealed class PstTaskContext
        {
            public Form1.CounterContext ValueHolder;
            public Form1.ProgressContext2 ProgressState;
            public Form1.FolderContext StatusHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiTask Task;
            /// <summary>
            /// Same pattern, showing the task's subject after its prefix.
            /// </summary>
            public void UpdateTaskItem()
            {
                Page.OwnerForm.progressForm.ProgressValue = ValueHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Task.Subject;
            }
        }
        private sealed class MessageItemUpdate
        {
            public Form1.CounterContext ValueHolder;
            public Form1.ProgressContext2 ProgressState;
            public Form1.FolderContext StatusHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiMessage Message;
            /// <summary>
            /// Same pattern for a mail message; it uses the same StringTable prefix as the task
            /// update.
            /// </summary>
            public void UpdateMessageItem()
            {
                Page.OwnerForm.progressForm.ProgressValue = ValueHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Message.Subject;
            }
        }
        private sealed class DirectoryFolderContext
        {
            public string FolderName;
        }
        /// <summary>
        /// Directory-group counterpart of ProgressContext2, reading the folder name from a shared
        /// DirectoryFolderContext.
        /// </summary>
        private sealed class DirectoryProgressContext
        {
            public Form1.DirectoryFolderContext FolderHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateFolderStatus()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + FolderHolder.FolderName;
            }
        }
        private sealed class DirectoryCounterContext
        {
            /// <summary>
            /// Count shared between the directory item updates; the bar value is taken from it at
            /// call time.
            /// </summary>
            public int ItemCount;
        }
        private sealed class ContactStatusUpdate
        {
            public Form1.DirectoryCounterContext ItemCountHolder;
            public Form1.DirectoryProgressContext FolderStatus;
            public Form1.DirectoryFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiContact Contact;
            /// <summary>
            /// Shows the shared count and the contact subject under the StringTable prefix used
            /// here.
            /// </summary>
            public void UpdateContactStatus()
            {
                Page.OwnerForm.progressForm.ProgressValue = ItemCountHolder.ItemCount;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30286) + Contact.Subject;
            }
        }
        private sealed class CalendarStatusUpdate
        {
            public Form1.DirectoryCounterContext ItemCountHolder;
            public Form1.DirectoryProgressContext FolderStatus;
            public Form1.DirectoryFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiCalendar Calendar;
            /// <summary>
            /// Shows the shared count and the calendar subject.
            /// </summary>
            public void UpdateCalendarStatus()
            {
                Page.OwnerForm.progressForm.ProgressValue = ItemCountHolder.ItemCount;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Calendar.Subject;
            }
        }
        private sealed class DirectoryTaskContext
        {
            public Form1.DirectoryCounterContext ItemCountHolder;
            public Form1.DirectoryProgressContext FolderStatus;
            public Form1.DirectoryFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiTask Task;
            /// <summary>
            /// Shows the shared count and the task subject.
            /// </summary>
            public void UpdateTaskStatus()
            {
                Page.OwnerForm.progressForm.ProgressValue = ItemCountHolder.ItemCount;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Task.Subject;
            }
        }
        private sealed class DirectoryMailContext
        {
            public Form1.DirectoryCounterContext ItemCountHolder;
            public Form1.DirectoryProgressContext FolderStatus;
            public Form1.DirectoryFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiMessage Message;
            /// <summary>
            /// Shows the shared count and the message subject.
            /// </summary>
            public void UpdateMessageStatus()
            {
                Page.OwnerForm.progressForm.ProgressValue = ItemCountHolder.ItemCount;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Message.Subject;
            }
        }
        private sealed class IcsFolderContext
        {
            public string FolderName;
        }
        /// <summary>
        /// ICS-group setter for the bar maximum and the folder status line.
        /// </summary>
        private sealed class FolderProgressUpdate
        {
            public Form1.IcsFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateFolderProgress()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + NameHolder.FolderName;
            }
        }
        private sealed class CountHolder
        {
            public int Value;
        }
        private sealed class CalendarProgressUpdate
        {
            public Form1.CountHolder CountHolder;
            public Form1.FolderProgressUpdate FolderProgress;
            public Form1.IcsFolderContext NameHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiCalendar Calendar;
            /// <summary>
            /// Shows the shared count and the calendar subject under the ICS group's prefix.
            /// </summary>
            public void UpdateCalendarProgress()
            {
                Page.OwnerForm.progressForm.ProgressValue = CountHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30286) + Calendar.Subject;
            }
        }
        private sealed class FolderPathHolder
        {
            public string FolderPath;
        }
        /// <summary>
        /// Folder-path group setter; the status line ends with the shared FolderPath string.
        /// </summary>
        private sealed class FolderPathProgressUpdate
        {
            public Form1.FolderPathHolder FolderPathHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateFolderPathProgress()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + FolderPathHolder.FolderPath;
            }
        }
        private sealed class ValueHolder
        {
            public int Value;
        }
        private sealed class ContactProgressUpdate
        {
            public Form1.ValueHolder ValueHolder;
            public Form1.FolderPathProgressUpdate FolderPathProgress;
            public Form1.FolderPathHolder FolderPathHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiContact Contact;
            /// <summary>
            /// Shows the shared value and the contact subject.
            /// </summary>
            public void UpdateContactProgress()
            {
                Page.OwnerForm.progressForm.ProgressValue = ValueHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30286) + Contact.Subject;
            }
        }
        private sealed class EmlFolderContext
        {
            public string LabelText;
        }
        /// <summary>
        /// EML-group setter; the status line ends with the shared LabelText.
        /// </summary>
        private sealed class EmlProgressContext
        {
            public Form1.EmlFolderContext LabelHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateLabelProgress()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + LabelHolder.LabelText;
            }
        }
        private sealed class EmlCounterContext
        {
            /// <summary>
            /// Position shared with EmlMailContext and used directly as the bar value.
            /// </summary>
            public int Index;
        }
        private sealed class EmlMailContext
        {
            public Form1.EmlCounterContext IndexHolder;
            public Form1.EmlProgressContext LabelProgress;
            public Form1.EmlFolderContext LabelHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiMessage Message;
            public void UpdateMessageProgress()
            {
                Page.OwnerForm.progressForm.ProgressValue = IndexHolder.Index;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Message.Subject;
            }
        }
        private sealed class EmlxFolderContext
        {
            public string TextValue;
        }
        private sealed class EmlxProgressContext
        {
            public Form1.EmlxFolderContext TextHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            /// <summary>
            /// EMLX-group setter; its status prefix is a different StringTable entry from the one
            /// the other folder-level setters use.
            /// </summary>
            public void UpdateTextProgress()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30484) + TextHolder.TextValue;
            }
        }
        private sealed class EmlxCounterContext
        {
            /// <summary>
            /// Value shared with EmlxMailContext and shown as the bar position.
            /// </summary>
            public int Value;
        }
        private sealed class EmlxMailContext
        {
            public Form1.EmlxCounterContext OffsetHolder;
            public Form1.EmlxProgressContext TextProgress;
            public Form1.EmlxFolderContext TextHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiMessage Message;
            public void UpdateMessageItemProgress()
            {
                Page.OwnerForm.progressForm.ProgressValue = OffsetHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Message.Subject;
            }
        }
        private sealed class FolderListHolder
        {
            public clsFolderList FolderList;
        }
        /// <summary>
        /// Sets the maximum and a status line ending with the full tree path of the shared folder
        /// list entry.
        /// </summary>
        private sealed class FolderTreeUpdate
        {
            public Form1.FolderListHolder FolderListHolder;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateFolderTree()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                // As with the export folder, FullPath needs the node to belong to a TreeView, and
                // FolderList and its TreeNode must be set first.
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + FolderListHolder.FolderList.TreeNode.FullPath;
            }
        }
        private sealed class CountHolder2
        {
            public int Count;
        }
        private sealed class MboxMailContext
        {
            public Form1.CountHolder2 CountHolder2;
            public Form1.FolderTreeUpdate FolderTreeUpdate;
            public Form1.FolderListHolder FolderListHolder;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiMessage Message;
            /// <summary>
            /// Shows the shared count and the message subject under the prefix this group uses.
            /// </summary>
            public void UpdateMessageFolder()
            {
                Page.OwnerForm.progressForm.ProgressValue = CountHolder2.Count;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30286) + Message.Subject;
            }
        }
        private sealed class ExportSettings
        {
            public string TextValue;
        }
        /// <summary>
        /// Nested holder for a bar maximum and status text; it is a separate type from the
        /// ExportOption class held by ExportDialogHandler.
        /// </summary>
        private sealed class ExportOptions
        {
            public Form1.ExportSettings TextHolder2;
            public Form1.BrowserPageLoader Page;
            public int Maximum;
            public void UpdateTextStatus()
            {
                Page.OwnerForm.progressForm.ProgressMaximumValue = Maximum;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30224) + TextHolder2.TextValue;
            }
        }
        private sealed class HtmlCounterContext
        {
            public int Value;
        }
        private sealed class ContactPropertyUpdate
        {
            public Form1.HtmlCounterContext IntHolder;
            public Form1.ExportOptions TextProgress2;
            public Form1.ExportSettings TextHolder2;
            public Form1.BrowserPageLoader Page;
            public Aspose.Email.Mapi.MapiContact Contact;
            /// <summary>
            /// Shows the shared value and the contact subject.
            /// </summary>
            public void UpdateContactProperty()
            {
                Page.OwnerForm.progressForm.ProgressValue = IntHolder.Value;
                Page.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Contact.Subject;
            }
        }
        private sealed partial class CalendarPropertyUpdate
        {
            /// <summary>
            /// Counter shared with the other objects of this group.
            /// </summary>
            public Form1.HtmlCounterContext IntHolder;
            public Form1.ExportOptions TextProgress2;
            public Form1.ExportSettings TextHolder2;
            /// <summary>
            /// Holds the loader under the name Context rather than Page, which the sibling classes
            /// use.
            /// </summary>
            public Form1.BrowserPageLoader Context;
            public Aspose.Email.Mapi.MapiCalendar Calendar;
        }
    }
}
