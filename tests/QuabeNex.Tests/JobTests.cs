using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace QuabeNex.Tests
{
    /// <summary>Each job of the program, run from its main window.</summary>
    public class JobTests : IDisposable
    {
        private readonly Form1 form;
        private readonly string root;
        private readonly string attachmentName = "report_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt";

        public JobTests()
        {
            form = Ui.StartMainWindow();
            root = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
            Ui.WriteMail(Path.Combine(root, "sub"), "mail1", "Quarterly report", attachmentName);
            Ui.WriteMail(Path.Combine(root, "sub"), "mail2", "Second note", "other.txt");
        }

        public void Dispose()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                open.Close();
            }
            form.Dispose();
        }

        private BrightIdeasSoftware.FastObjectListView MessageList
        {
            get { return Ui.Get<BrightIdeasSoftware.FastObjectListView>(form, "messageList"); }
        }

        private void SelectFolder(string name)
        {
            Ui.Get<TreeView>(form, "folderTree").SelectedNode = Ui.Node(form, name);
            Ui.Wait(() => Ui.Get<BackgroundWorker>(form, "exportWorker") == null || !Ui.Get<BackgroundWorker>(form, "exportWorker").IsBusy);
            Application.DoEvents();
        }

        [Fact]
        public void Start_OpensTheMainWindowInTrialMode()
        {
            foreach (string name in new[] { "menuStrip", "mainToolStrip", "folderTree", "messageList", "previewPanel", "webBrowser", "statusStrip" })
            {
                Assert.True(Ui.Get<Control>(form, name).Visible, name);
            }
            Assert.NotNull(Ui.Get<Lisense>(form, "License"));
            Assert.Null(Ui.Get<Lisense>(form, "License").STATUS);
            Assert.True((bool)Ui.Call(form, "IsTrialLimitReached", 31));
            Assert.False((bool)Ui.Call(form, "IsTrialLimitReached", 30));
        }

        [Fact]
        public void OpenFolder_ScansTheTreeBehindTheProgressWindow()
        {
            Ui.OpenFolder(form, root);

            TreeNode sub = Ui.Node(form, "sub");
            Assert.Equal(root, Ui.Get<TreeView>(form, "folderTree").Nodes[0].Text);
            Assert.Equal(Path.Combine(root, "sub"), sub.FullPath);
            Assert.Equal("deeper", sub.Nodes[0].Text);
            Assert.Equal(3, Ui.Get<List<clsFolderList>>(form, "folderEntries").Count);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AlertForm);
        }

        [Fact]
        public void SelectFolder_ListsItsMessages_ThenUsesTheCachedList()
        {
            Ui.OpenFolder(form, root);
            SelectFolder("sub");

            Assert.Equal(2, MessageList.Items.Count);
            ListViewItem first = MessageList.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Quarterly report");
            Assert.Equal("Erin Sender <erin@example.org>", first.SubItems[1].Text);
            Assert.Equal("2024-03-05 10:20:00", first.SubItems[3].Text);
            Assert.Equal("attachment", first.ImageKey);

            SelectFolder("deeper");
            Assert.Empty(MessageList.Items);
            BackgroundWorker lastScan = Ui.Get<BackgroundWorker>(form, "exportWorker");
            SelectFolder("sub");
            Assert.Equal(2, MessageList.Items.Count);
            Assert.Same(lastScan, Ui.Get<BackgroundWorker>(form, "exportWorker"));
        }

        [Fact]
        public void SelectFolder_CancelStopsTheScan_AndCachesNothing()
        {
            for (int i = 0; i < 100; i++)
            {
                Ui.WriteMail(Path.Combine(root, "sub", "deeper"), "mail" + i, "Mail " + i, "a.txt");
            }
            Ui.OpenFolder(form, root);
            Ui.OnShown<AlertForm>(progress => Ui.Control(progress, "Cancel").PerformClick());

            SelectFolder("deeper");

            Assert.InRange(MessageList.Items.Count, 0, 99);
            Assert.Null(Ui.Get<clsFolderList>(form, "selectedFolder").MessageHeaderList);
        }

        [Fact]
        public void SelectFolder_ListsTheMailTypesOnly()
        {
            string folder = Path.Combine(root, "sub", "deeper");
            Ui.WriteDxl(Path.Combine(folder, "untyped.dxl"), null, new string[,] { { "Subject", "No type" } });
            Ui.WriteDxl(Path.Combine(folder, "project.dxl"), "project", new string[,] { { "Subject", "A project" } });
            Ui.WriteDxl(Path.Combine(folder, "note.dxl"), "Note", new string[,] { { "Subject", "A note" } });
            Ui.OpenFolder(form, root);

            SelectFolder("deeper");

            Assert.Equal(new[] { "A note", "No type" }, MessageList.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).OrderBy(t => t));
        }

        [Fact]
        public void SelectMessage_FillsTheHeaderLabels_AndWritesTheAttachment()
        {
            Ui.OpenFolder(form, root);
            SelectFolder("sub");
            string attachmentPath = Path.Combine(Path.GetTempPath(), attachmentName);
            File.Delete(attachmentPath);

            MessageList.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Quarterly report").Selected = true;
            Application.DoEvents();

            Assert.Equal("Erin Sender <erin@example.org>", Ui.Get<Label>(form, "fromValueLabel").Text);
            Assert.Equal("Quarterly report", Ui.Get<Label>(form, "subjectValueLabel").Text);
            Assert.Equal("2024-03-05 10:20:00", Ui.Get<Label>(form, "dateValueLabel").Text);
            Assert.Equal("ann@example.org;bob@example.org", Ui.Get<Label>(form, "toValueLabel").Text);
            Assert.Equal("attachment of Quarterly report", File.ReadAllText(attachmentPath));
        }

        /// <summary>
        /// Under Mono shell32 gives no icon, so the program lists no attachment; the row is added
        /// here as it would be. Mono 6.8 refuses to shell-execute the file, and the program shows
        /// where that failed.
        /// </summary>
        [Fact]
        public void DoubleClickAttachment_HandsTheFileToTheDesktop()
        {
            File.WriteAllText(Path.Combine(Path.GetTempPath(), attachmentName), "x");
            ListView attachments = Ui.Get<ListView>(form, "attachmentList");
            attachments.Items.Add(attachmentName).Selected = true;
            Func<string> failure = Ui.AnswerMessageBox("OK");

            Ui.Call(form, "OpenSelectedFile", attachments, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));

            Assert.Contains("System.Diagnostics.Process.StartWithShellExecuteEx", failure());
        }

        [Fact]
        public void CheckFolder_ItsSubFoldersFollow()
        {
            Ui.OpenFolder(form, root);
            TreeNode top = Ui.Get<TreeView>(form, "folderTree").Nodes[0];

            top.Checked = false;
            Assert.False(Ui.Node(form, "sub").Checked);
            Assert.False(Ui.Node(form, "deeper").Checked);
            Ui.Node(form, "sub").Checked = true;
            Assert.True(Ui.Node(form, "deeper").Checked);
            Assert.False(top.Checked);
        }

        /// <summary>
        /// Runs an export from the options dialog. At its end the program opens the output folder
        /// with Process.Start, which Mono 6.8 refuses; the message box that follows is answered.
        /// </summary>
        private string Export(string choice, string destination)
        {
            Func<string> openFailure = Ui.AnswerMessageBox("OK");
            Ui.OnShown<ExportOption>(dialog =>
            {
                dialog.destinationPath = destination;
                Ui.Get<RadioButton>(dialog, choice).Checked = true;
                Ui.Control(dialog, "S31256").PerformClick();
            });
            Ui.Call(form, "OnExportClicked", form, EventArgs.Empty);
            Ui.Wait(() => !Ui.Get<BackgroundWorker>(form, "loadWorker").IsBusy);
            return openFailure();
        }

        [Fact]
        public void Export_EachChoiceRunsItsOwnBranchToTheEnd()
        {
            Ui.OpenFolder(form, root);
            var choices = new[]
            {
                new { Radio = "rdbtnSubject", Mode = "S30214", Output = "S29686.pst" },
                new { Radio = "rdbtnFrom", Mode = "S30434", Output = "S29466" },
                new { Radio = "rdbtnSentDate", Mode = "S30474", Output = "S29466" },
                new { Radio = "rdbtnReceivedDate", Mode = "S30540", Output = "S29466" },
                new { Radio = "rbdnewestFirst", Mode = "S30562", Output = "S29466" },
                new { Radio = "rbdlargestFirst", Mode = "S30572", Output = "S29466" },
                new { Radio = "rdbtnOldestFirst", Mode = "S30598", Output = "S30610" },
                new { Radio = "rbdnone", Mode = "S12040", Output = "S29466" },
            };
            foreach (var choice in choices)
            {
                string destination = Ui.NewDir();
                Assert.Equal("Cannot find the specified file", Export(choice.Radio, destination));

                Assert.Equal(choice.Mode, Ui.Get<string>(form, "exportFileName"));
                string output = choice.Output.EndsWith(".pst") ? Path.Combine(destination, choice.Output) : destination + choice.Output;
                Assert.True(File.Exists(output) || Directory.Exists(Path.Combine(output, "sub", "deeper")), choice.Radio);
                Assert.True(Ui.Get<TreeView>(form, "folderTree").Enabled);
            }
        }

        [Fact]
        public void ExportPst_HoldsThePredefinedFoldersAndOneFolderPerTreeFolder()
        {
            Ui.OpenFolder(form, root);
            string destination = Ui.NewDir();
            Export("rdbtnSubject", destination);

            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "S29686.pst")))
            {
                string[] folders = pst.Entries.Select(e => e.FullName).Where(n => n.EndsWith("/")).ToArray();
                Assert.Equal(new[] { "Calendar/", "Inbox/", "Contacts/", "Outbox/", "S29524/", "S29540/", "S29564/", "sub/", "sub/deeper/" }, folders);
            }
        }

        [Fact]
        public void Export_DialogClosedByItsWindowButton_ExportsNothing()
        {
            Ui.OpenFolder(form, root);
            Ui.OnShown<ExportOption>(dialog =>
            {
                dialog.destinationPath = Ui.NewDir();
                dialog.Close();
            });

            Ui.Call(form, "OnExportClicked", form, EventArgs.Empty);

            Assert.Null(Ui.Get<BackgroundWorker>(form, "loadWorker"));
        }

        [Fact]
        public void Export_WithNothingChecked_IsRefused()
        {
            Ui.OpenFolder(form, root);
            Ui.Get<TreeView>(form, "folderTree").Nodes[0].Checked = false;
            Func<string> message = Ui.AnswerMessageBox("OK");

            Ui.Call(form, "OnExportClicked", form, EventArgs.Empty);

            Assert.Equal("Select atleast 1 item to export.", message());
            Assert.Null(Ui.Get<BackgroundWorker>(form, "loadWorker"));
        }

        [Fact]
        public void About_ShowsTheUnregisteredState_AndGivesTheWindowBack()
        {
            string state = null;
            Ui.OnShown("AboutForm", about =>
            {
                state = Ui.Get<Label>(about, "registrationStatusLabel").Text;
                Assert.False(form.Enabled);
                about.Close();
            });

            Ui.Call(form, "aboutToolStripMenuItem_Click", form, EventArgs.Empty);

            Assert.Equal("S33596", state);
            Assert.True(form.Enabled);
        }

        private static void RefuseKey(Form activation, List<string> replies)
        {
            Ui.Get<TextBox>(activation, "txtSerialKey").Text = "ABCD-1234-EFGH";
            Ui.Control(activation, "Activate").PerformClick();
            replies.Add(Ui.Get<Label>(activation, "resultLabel").Text);
            Ui.Control(activation, "Close").PerformClick();
        }

        [Fact]
        public void Activate_TheServerRefusesTheKey_FromTheMainWindowAndFromAbout()
        {
            List<string> replies = new List<string>();
            Ui.OnShown<ActivationForm>(activation => RefuseKey(activation, replies));
            Ui.Call(form, "OnActivateClick", form, EventArgs.Empty);
            Assert.True(form.Enabled);

            Ui.OnShown("AboutForm", about =>
            {
                Ui.OnShown<ActivationForm>(activation => RefuseKey(activation, replies));
                Ui.Call(Ui.Get<Label>(about, "registrationStatusLabel"), "OnClick", EventArgs.Empty);
                Assert.True(about.Enabled);
                about.Close();
            });
            Ui.Call(form, "aboutToolStripMenuItem_Click", form, EventArgs.Empty);

            Assert.Equal(2, replies.Count);
            Assert.All(replies, reply => Assert.Contains("refused", reply));
            Assert.True(form.Enabled);
            Assert.Null(Ui.Get<Lisense>(form, "License").STATUS);
            Assert.True((bool)Ui.Call(form, "IsTrialLimitReached", 31));
        }

        [Fact]
        public void WebsiteAndSupport_HandTheirLinksToTheDesktop_ExitAsksFirst()
        {
            // Mono 6.8 refuses to shell-execute a link; the program hands it over all the same.
            Assert.Throws<Win32Exception>(() => Ui.Call(form, "OnWebsiteClick", form, EventArgs.Empty));
            Assert.Throws<Win32Exception>(() => Ui.Call(form, "OnSupportClick", form, EventArgs.Empty));

            Ui.AnswerMessageBox("No");
            Ui.Call(form, "OnExitClick", form, EventArgs.Empty);
            Assert.True(form.Visible);
        }
    }
}
