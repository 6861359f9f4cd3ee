using System;
using System.IO;
using System.Linq;
using System.Text;
using DxlMailExtraction;
using MimeKit;
using Xunit;

namespace QuabeNex.Tests
{
    /// <summary>The program's own MIME writer, through ConvertToEml and its classes.</summary>
    public class MimeTests
    {
        [Fact]
        public void ConvertToEml_WritesAMessageThatMimeKitReadsBack()
        {
            Form1 form = Ui.StartMainWindow();
            string dir = Ui.NewDir();
            object dxl = Ui.Call(Ui.Get<object>(form, "bodyParser"), "ReadDxlFile", Ui.WriteMail(dir, "mail", "Quarterly report", "report.txt"));
            string eml = Path.Combine(dir, "mail.eml");

            Ui.Call(form, "ConvertToEml", eml, dxl, false);
            form.Close();

            MimeMessage message = MimeMessage.Load(eml);
            Assert.Equal("Quarterly report", message.Subject);
            MimeKit.MailboxAddress from = message.From.Mailboxes.Single();
            Assert.Equal("Erin Sender", from.Name);
            Assert.Equal("erin@example.org", from.Address);
            Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, message.To.Mailboxes.Select(m => m.Address));
            MimeKit.MailboxAddress cc = message.Cc.Mailboxes.Single();
            Assert.Equal("Carol Copy", cc.Name);
            Assert.Equal("carol@example.org", cc.Address);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 0), message.Date.LocalDateTime);
            MimePart attachment = (MimePart)message.Attachments.Single();
            Assert.Equal("report.txt", attachment.FileName);
            Assert.Equal(ContentEncoding.Base64, attachment.ContentTransferEncoding);
            using (MemoryStream data = new MemoryStream())
            {
                attachment.Content.DecodeTo(data);
                Assert.Equal("attachment of Quarterly report", Encoding.ASCII.GetString(data.ToArray()));
            }
        }

        [Fact]
        public void Mime_EncodesNonAsciiNamesAndSubjects_AndQuotedPrintableText()
        {
            string text = "Grüße aus Köln, " + new string('x', 90) + " = done  \r\nsecond line";
            Mime mime = new Mime();
            mime.MainEntity.From = new AddressList();
            mime.MainEntity.From.Add(new QuabeNex.MailboxAddress("Zoë Ünal", "zoe@example.org"));
            mime.MainEntity.Subject = "Grüße";
            mime.MainEntity.ContentType = MediaType_enum.Multipart_mixed;
            MimeEntity part = mime.MainEntity.ChildEntities.Add();
            part.ContentType = MediaType_enum.Text_plain;
            part.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
            part.ContentDisposition = ContentDisposition_enum.Inline;
            part.DataText = text;
            string path = Path.Combine(Ui.NewDir(), "m.eml");

            mime.ToFile(path);

            Assert.All(File.ReadAllLines(path), line => Assert.True(line.Length <= 78, line));
            MimeMessage message = MimeMessage.Load(path);
            Assert.Equal("Zoë Ünal", message.From.Mailboxes.Single().Name);
            Assert.Equal("Grüße", message.Subject);
            Assert.Equal(text.Replace("\r\n", "\n"), message.TextBody);
        }

        [Fact]
        public void MailboxAddressCollection_ParsesAListWithQuotedCommas()
        {
            MailboxAddressCollection mailboxes = new MailboxAddressCollection();

            mailboxes.Parse("\"Doe, John\" <john@example.org>,kim@example.org");

            Assert.Equal(2, mailboxes.Count);
            Assert.Equal("Doe, John", mailboxes[0].DisplayName);
            Assert.Equal("john@example.org", mailboxes[0].EmailAddress);
            Assert.Equal("kim@example.org", mailboxes[1].EmailAddress);
            Assert.Equal("\"Doe, John\" <john@example.org>,kim@example.org", mailboxes.ToMailboxListString());
        }
    }
}
