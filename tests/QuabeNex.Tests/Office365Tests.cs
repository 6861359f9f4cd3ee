using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace QuabeNex.Tests
{
    /// <summary>The upload to an Office 365 mailbox (the stand-in mailbox in a local folder).</summary>
    public class Office365Tests : IDisposable
    {
        private readonly Form1 form = Ui.StartMainWindow();
        private readonly string root = Ui.NewDir();
        private readonly string mailbox = Ui.NewDir();

        public Office365Tests()
        {
            Environment.SetEnvironmentVariable("DXL_CONVERTER_MAILBOX", mailbox);
            Directory.CreateDirectory(Path.Combine(root, "A"));
            Directory.CreateDirectory(Path.Combine(root, "B"));
        }

        public void Dispose()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                open.Close();
            }
            form.Dispose();
        }

        /// <summary>Signs in through the program's dialog; returns what the dialog showed.</summary>
        private string Upload(string password)
        {
            string shown = null;
            Ui.OnShown<ExportToOffice365>(dialog =>
            {
                Ui.Get<TextBox>(dialog, "txtEmail").Text = "user@example.org";
                Ui.Get<TextBox>(dialog, "txtPassword").Text = password;
                Ui.Control(dialog, "Connect").PerformClick();
                shown = Ui.Get<Label>(dialog, "resultLabel").Text;
                if (dialog.Visible)
                {
                    Ui.Control(dialog, "Back").PerformClick();
                }
            });
            Ui.Call(form, "OnExportButtonClick", form, EventArgs.Empty);
            BackgroundWorker upload = Ui.Get<BackgroundWorker>(form, "loadWorker");
            Ui.Wait(() => upload == null || !upload.IsBusy);
            return shown;
        }

        private string Item(string folder, string file)
        {
            return Path.Combine(mailbox, "user@example.org", folder, file);
        }

        [Fact]
        public void Upload_PutsMailContactCalendarEntryAndTaskIntoTheMailbox()
        {
            Ui.WriteMail(Path.Combine(root, "A"), "mail1", "Quarterly report", "report.txt");
            Ui.WriteDxl(Path.Combine(root, "A", "contact.dxl"), "contact", new string[,]
            {
                { "displayname", "Ann Contact" }, { "familyname", "Contact" }, { "email", "ann@example.org" }, { "cellular", "555-0101" },
            });
            for (int i = 2; i <= 6; i++)
            {
                Ui.WriteMail(Path.Combine(root, "A"), "mail" + i, "Quarterly report", "report.txt");
            }
            Ui.WriteDxl(Path.Combine(root, "B", "calendar.dxl"), "calendar", new string[,]
            {
                { "subject", "Planning" }, { "from", "2024-03-05 10:00:00" }, { "to", "2024-03-05 11:00:00" }, { "location", "Room 1" },
            });
            Ui.WriteDxl(Path.Combine(root, "B", "task.dxl"), "task", new string[,]
            {
                { "subject", "File report" }, { "from", "2024-03-04 09:00:00" }, { "due", "2024-03-08 17:00:00" },
            });
            Ui.OpenFolder(form, root);

            Upload("secret");

            MimeMessage mail = MimeMessage.Load(Item("A", "mail1.eml"));
            Assert.Equal("Quarterly report", mail.Subject);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 0), mail.Date.LocalDateTime);
            Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, mail.To.Mailboxes.Select(m => m.Address));
            MimePart attachment = (MimePart)mail.Attachments.Single();
            Assert.Equal("report.txt", attachment.FileName);
            using (MemoryStream data = new MemoryStream())
            {
                attachment.Content.DecodeTo(data);
                Assert.Equal("attachment of Quarterly report", Encoding.ASCII.GetString(data.ToArray()));
            }
            Assert.Contains("ExtendedProperty[0x0E07]: 1", File.ReadAllText(Item("A", "mail1.txt")));
            Assert.Equal("IPF.Note", File.ReadAllText(Item("A", ".folderclass")));
            Assert.Equal(6, Directory.GetFiles(Item("A", ""), "*.eml").Length);
            Assert.Empty(Directory.GetFiles(Item("AS30266", ""), "*.eml"));
            Assert.Equal("IPF.Contact", File.ReadAllText(Item("AS30266", ".folderclass")));
            Assert.Equal("IPF.Appointment", File.ReadAllText(Item("BS30324", ".folderclass")));
            Assert.Equal("IPF.Task", File.ReadAllText(Item("BS30346", ".folderclass")));

            string contact = File.ReadAllText(Item("AS30266", "contact1.txt"));
            Assert.Contains("DisplayName: Ann Contact\n", contact);
            Assert.Contains("Surname: Contact\n", contact);
            Assert.Contains("EmailAddresses[EmailAddress1]: ann@example.org <ann@example.org>\n", contact);
            Assert.Contains("PhoneNumbers[MobilePhone]: 555-0101\n", contact);

            string appointment = File.ReadAllText(Item("BS30324", "appointment1.txt"));
            Assert.Contains("Subject: Planning\n", appointment);
            Assert.Contains("Start: 2024-03-05T10:00:00\n", appointment);
            Assert.Contains("End: 2024-03-05T11:00:00\n", appointment);
            Assert.Contains("Location: Room 1\n", appointment);

            string task = File.ReadAllText(Item("BS30346", "task1.txt"));
            Assert.Contains("Subject: File report\n", task);
            Assert.Contains("DueDate: 2024-03-08T17:00:00\n", task);
            Assert.True(Ui.Get<TreeView>(form, "folderTree").Enabled);
        }

        [Fact]
        public void Upload_AFolderTheMailboxCannotCreate_GoesToTheInbox()
        {
            Ui.WriteMail(Directory.CreateDirectory(Path.Combine(root, "A", "Sub")).FullName, "mail1", "Quarterly report", "report.txt");
            Directory.CreateDirectory(Path.Combine(mailbox, "user@example.org"));
            File.WriteAllText(Item("A", ""), "not a folder");
            Ui.OpenFolder(form, root);

            Upload("secret");

            Assert.True(File.Exists(Item("Inbox", "mail1.eml")));
            Assert.False(Directory.Exists(Item("Sub", "")));
        }

        [Fact]
        public void Upload_ShowsEachItemTheMailboxRefuses_AndKeepsNoTempFile()
        {
            Ui.WriteMail(Path.Combine(root, "A"), "mail1", "Quarterly report", "report.txt");
            Ui.WriteDxl(Path.Combine(root, "A", "contact.dxl"), "contact", new string[,] { { "displayname", "Ann Contact" } });
            Ui.WriteDxl(Path.Combine(root, "B", "calendar.dxl"), "calendar", new string[,] { { "subject", "Planning" } });
            Ui.WriteDxl(Path.Combine(root, "B", "task.dxl"), "task", new string[,] { { "subject", "File report" } });
            foreach (string taken in new[] { Item("A", "mail1.txt"), Item("AS30266", "contact1.txt"), Item("BS30324", "appointment1.txt"), Item("BS30346", "task1.txt") })
            {
                Directory.CreateDirectory(taken);
            }
            Ui.OpenFolder(form, root);
            string temp = Ui.Get<string>(form, "tempPath");
            int tempMails = Directory.GetFiles(temp, "*.eml").Length;
            List<string> shown = new List<string>();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    shown.Add(Ui.Get<string>(box, "msgbox_text"));
                    Ui.Control(box, "OK").PerformClick();
                }
            };
            answer.Start();

            Upload("secret");
            answer.Stop();

            Assert.Equal(4, shown.Count);
            Assert.Equal(tempMails, Directory.GetFiles(temp, "*.eml").Length);
        }

        [Fact]
        public void Upload_WithAnEmptyPassword_IsRefusedAndUploadsNothing()
        {
            Ui.WriteMail(Path.Combine(root, "A"), "mail1", "Quarterly report", "report.txt");
            Ui.OpenFolder(form, root);

            string shown = Upload("");

            Assert.Contains("(401) Unauthorized", shown);
            Assert.Null(Ui.Get<BackgroundWorker>(form, "loadWorker"));
            Assert.False(Directory.Exists(Path.Combine(mailbox, "user@example.org")));
        }

        [Fact]
        public void Upload_InTrialMode_StopsAt30ItemsAFolder()
        {
            for (int i = 0; i < 31; i++)
            {
                Ui.WriteDxl(Path.Combine(root, "A", "mail" + i + ".dxl"), "email", new string[,] { { "Subject", "Mail " + i }, { "SendTo", "ann@example.org" } });
            }
            Ui.OpenFolder(form, root);

            Upload("secret");

            Assert.Equal(30, Directory.GetFiles(Path.Combine(mailbox, "user@example.org", "A"), "*.eml").Length);
        }
    }
}
