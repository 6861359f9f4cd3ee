using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace QuabeNex.Tests
{
    /// <summary>The rules of the DXL reader every job rests on.</summary>
    public class DxlReaderTests
    {
        private readonly object parser = System.Activator.CreateInstance(typeof(Form1).Assembly.GetType("DxlMailExtraction.DxlBodyExtractor"));

        [Fact]
        public void ReadDxlFile_KeepsTheFieldsAndDecodesTheAttachments()
        {
            string path = Ui.WriteMail(Ui.NewDir(), "mail", "Quarterly report", "report.txt");

            dxlfiledataobject dxl = (dxlfiledataobject)Ui.Call(parser, "ReadDxlFile", path);

            Assert.Equal("email", dxl.doctype);
            Assert.Equal("report.txt", dxl.Attachments[0].filename);
            Assert.Equal("attachment of Quarterly report", Encoding.ASCII.GetString(dxl.Attachments[0].filedata));
            Assert.Equal("Quarterly report", Ui.Call(parser, "ExtractBody", dxl.dxldata, "subject"));
            Assert.Equal("Erin Sender <erin@example.org", Ui.Call(parser, "ExtractBody", dxl.dxldata, "from"));
            Assert.Equal("", Ui.Call(parser, "ExtractBody", dxl.dxldata, "bcc"));
        }

        [Fact]
        public void ReadDxlFile_GivesNullForABrokenFile()
        {
            string path = Path.Combine(Ui.NewDir(), "broken.dxl");
            File.WriteAllText(path, "<document doctype=\"email\"><table name=\"Subject\">");

            Assert.Null(Ui.Call(parser, "ReadDxlFile", path));
        }

        [Fact]
        public void ReadDxlFile_ReadsANamespacedRoot_AnEmptyRow_AndHeadingText()
        {
            string path = Path.Combine(Ui.NewDir(), "mail.dxl");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<document xmlns=\"http://www.lotus.com/dxl\" version=\"9.0\" doctype=\"email\">\n"
                + "<table name=\"Subject\"><keyword>Agenda</keyword></table>\n<table name=\"Notes\"><row></row></table>\n"
                + "<table name=\"Body\"><richtextlist><h1>Planning</h1><h2>Budget</h2></richtextlist></table>\n</document>\n");

            dxlfiledataobject dxl = (dxlfiledataobject)Ui.Call(parser, "ReadDxlFile", path);

            Assert.Equal("email", dxl.doctype);
            Assert.Equal("Agenda", Ui.Call(parser, "ExtractBody", dxl.dxldata, "subject"));
            Assert.Equal("", dxl.dxldata.Find(n => n.Key == "Notes").Value);
            string body = dxl.dxldata.Find(n => n.Key == "Body").Value;
            Assert.Contains("Planning", body);
            Assert.Contains("Budget", body);
        }

        [Fact]
        public void ExtractMessageBodies_ReadsTheContentTypeAndTheCharset()
        {
            string path = Ui.WriteDxl(Path.Combine(Ui.NewDir(), "mail.dxl"), "email", new string[,]
            {
                { "Body", "contenttype=richtext" },
                { "Body2", "contenttype=html; charset=\"utf-8\"" },
            });
            dxlfiledataobject dxl = (dxlfiledataobject)Ui.Call(parser, "ReadDxlFile", path);

            List<messageBody> bodies = (List<messageBody>)Ui.Call(parser, "ExtractMessageBodies", dxl.dxldata, "body");

            Assert.Equal(new[] { "richtext", "html" }, bodies.ConvertAll(b => b.messagetype));
            Assert.Equal(new[] { "", "utf-8" }, bodies.ConvertAll(b => b.encoding));
            Assert.DoesNotContain("contenttype", bodies[0].MessageBody);
        }

        [Fact]
        public void NormalizeDate_ReadsTheGmtForm_AndGivesNothingForWhatItCannotRead()
        {
            Assert.Equal(new System.DateTime(2024, 3, 5, 10, 20, 0).ToString(), Ui.Call(parser, "NormalizeDate", "Tue, 05 Mar 2024 10:20:00.0,0 GMT"));
            Assert.Equal("", Ui.Call(parser, "NormalizeDate", "Someday.0,0 GMT"));
        }
    }
}
