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
    }
}
