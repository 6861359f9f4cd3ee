/*
 * Small holder classes nested in Form1 carry the state for one export or conversion step and push
 * progress into the owner's progressForm. Their UpdateStatus methods copy a counter into
 * ProgressValue and build prStatus from StringTable text plus the current item's subject.
 * FolderJob and the per-item jobs hold FileNameHolder, PreviewLoader and ItemCounter as
 * references, so one instance of each can be shared across many jobs. ExportWorkerStarter reacts
 * to the Office 365 export form closing by taking its Exchange service and starting a background
 * worker that runs ConvertFolders behind a new progress form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Threading.Tasks;
using System.Management;
using Microsoft.Exchange.WebServices.Data;
using BrightIdeasSoftware;
using Aspose.Email.Mapi;


namespace QuabeNex
{
    public partial class Form1 : Form
    {
        private sealed partial class CalendarPropertyUpdate {
            /// <summary>
            /// Copies IntHolder.Value into the progress bar and shows the text stored under 30386
            /// followed by the calendar subject.
            /// </summary>
            public void UpdateStatus() {
                Context.OwnerForm.progressForm.ProgressValue = IntHolder.Value;
                Context.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Calendar.Subject;
            }
        }

        /// <summary>
        /// Groups the counter, options, settings, page loader and task needed while one task is
        /// rendered, so they travel together as one object.
        /// </summary>
        private sealed class HtmlTaskContext {
            public HtmlCounterContext Progress;
            public ExportOptions Options;
            public ExportSettings Settings;
            public BrowserPageLoader Context;
            public MapiTask Task;

            public void UpdateStatus() {
                Context.OwnerForm.progressForm.ProgressValue = Progress.Value;
                Context.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Task.Subject;
            }
        }

        /// <summary>
        /// Same grouping as HtmlTaskContext, but for a mail message.
        /// </summary>
        private sealed class HtmlMailContext {
            public HtmlCounterContext Progress;
            public ExportOptions Options;
            public ExportSettings Settings;
            public BrowserPageLoader Context;
            public MapiMessage Message;

            public void UpdateStatus() {
                Context.OwnerForm.progressForm.ProgressValue = Progress.Value;
                Context.OwnerForm.progressForm.prStatus = StringTable.StringTable.Get(30386) + Message.Subject;
            }
        }

        private sealed class PreviewLoader {
            public string FilePath;
            public Form1 Owner;

            /// <summary>
            /// Navigation happens only for a non-empty path to an existing file; for example, an
            /// empty FilePath leaves the browser unchanged. The folder tree is re-enabled in every
            /// case.
            /// </summary>
            public void ShowPreview() {
                if (FilePath != "" && File.Exists(FilePath)) {
                    Owner.webBrowser.Url = new Uri(FilePath);
                }
                Owner.folderTree.Enabled = true;
            }
        }

        /// <summary>
        /// Because this is a class, one instance can be held by several jobs, and a change to
        /// FileName is seen by all of them.
        /// </summary>
        private sealed class FileNameHolder {
            public string FileName;
        }

        private sealed class FolderJob {
            public FileNameHolder FileHolder;
            public PreviewLoader Preview;
            public int ItemCount;

            /// <summary>
            /// ItemCount must be set before this call, since it becomes the progress maximum; the
            /// status reads the text under 30484 followed by the file name.
            /// </summary>
            public void UpdateMaxProgress() {
                Preview.Owner.progressForm.ProgressMaximumValue = ItemCount;
                Preview.Owner.progressForm.prStatus = StringTable.StringTable.Get(30484) + FileHolder.FileName;
            }
        }

        /// <summary>
        /// Held by reference, so every job that shares one counter reports the same processed
        /// count.
        /// </summary>
        private sealed class ItemCounter {
            public int ProcessedCount;
        }

        private sealed class ContactJob {
            public ItemCounter Counter;
            public FolderJob Progress;
            public FileNameHolder FileHolder;
            public PreviewLoader Preview;
            public MapiContact Contact;

            /// <summary>
            /// The status is built as prefix (30804), then the contact subject, then suffix
            /// (30838). The calendar, task and mail jobs below follow the same pattern.
            /// </summary>
            public void UpdateStatus() {
                Preview.Owner.progressForm.ProgressValue = Counter.ProcessedCount;
                Preview.Owner.progressForm.prStatus = StringTable.StringTable.Get(30804) + Contact.Subject + StringTable.StringTable.Get(30838);
            }
        }

        private sealed class CalendarItemStatusUpdater {
            public ItemCounter Counter;
            public FolderJob Progress;
            public FileNameHolder FileHolder;
            public PreviewLoader Preview;
            public MapiCalendar Calendar;

            public void UpdateStatus() {
                Preview.Owner.progressForm.ProgressValue = Counter.ProcessedCount;
                Preview.Owner.progressForm.prStatus = StringTable.StringTable.Get(30804) + Calendar.Subject + StringTable.StringTable.Get(30838);
            }
        }

        private sealed class TaskItemStatusUpdater {
            public ItemCounter Counter;
            public FolderJob Progress;
            public FileNameHolder FileHolder;
            public PreviewLoader Preview;
            public MapiTask Task;

            public void UpdateStatus() {
                Preview.Owner.progressForm.ProgressValue = Counter.ProcessedCount;
                Preview.Owner.progressForm.prStatus = StringTable.StringTable.Get(30804) + Task.Subject + StringTable.StringTable.Get(30838);
            }
        }

        private sealed class MailJob {
            public ItemCounter Counter;
            public FolderJob Progress;
            public FileNameHolder FileHolder;
            public PreviewLoader Preview;
            public MapiMessage Message;

            public void UpdateStatus() {
                Preview.Owner.progressForm.ProgressValue = Counter.ProcessedCount;
                Preview.Owner.progressForm.prStatus = StringTable.StringTable.Get(30804) + Message.Subject + StringTable.StringTable.Get(30838);
            }
        }

        private sealed class ExportWorkerStarter {
            public ExportToOffice365 Exporter;
            public Form1 Owner;

            /// <summary>
            /// Runs only when an exporter exists and its CancelProcess flag is false, so cancelling
            /// the export form starts nothing.
            /// </summary>
            public void OnFormClosed(object o, FormClosedEventArgs arg) {
                if (Exporter != null && !Exporter.CancelProcess) {
                    try {
                        Owner.exchangeService = Exporter.Return_exchservices;
                        Owner.loadWorker = new BackgroundWorker();
                        Owner.loadWorker.WorkerReportsProgress = true;
                        Owner.loadWorker.WorkerSupportsCancellation = true;
                        // All handlers are attached before RunWorkerAsync, so completion, progress
                        // and work events are routed to Form1 from the first run.
                        Owner.loadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Owner.OnLoadCompleted);
                        Owner.loadWorker.ProgressChanged += new ProgressChangedEventHandler(Owner.OnScanProgressChanged);
                        Owner.loadWorker.DoWork += new DoWorkEventHandler(Owner.ConvertFolders);
                        if (!Owner.loadWorker.IsBusy) {
                            // A fresh AlertForm replaces any earlier progressForm, and its
                            // Canceled event is wired to OnLoadCanceled. Show is non-modal, so the
                            // worker starts right after it.
                            Owner.progressForm = new AlertForm();
                            Owner.progressForm.StartPosition = FormStartPosition.CenterScreen;
                            Owner.progressForm.Canceled += new EventHandler<EventArgs>(Owner.OnLoadCanceled);
                            Owner.progressForm.Show();
                            Owner.loadWorker.RunWorkerAsync();
                        }
                    } catch {
                    }
                    // Cleared whether or not the setup threw, so a repeated close event finds
                    // Exporter null and does nothing.
                    Exporter = null;
                }
            }
        }
    }
}
