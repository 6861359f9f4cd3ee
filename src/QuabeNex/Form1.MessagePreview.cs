/*
 * Shows a preview of the message selected in messageList: header labels, an attachment list whose
 * files are written under tempPath, and a body written to a temporary file that webBrowser then
 * loads. ShowSelectedMessage finds the document by the header's MessageNumber, either in
 * selectedFolder's MessageList and MessageHeaderList or in the form-wide dxlFiles and
 * messageHeaders lists, so each pair must stay index-aligned. The body is built in one of three
 * ways chosen by document.doctype: two fixed sets of fields pulled from dxldata by bodyParser and
 * joined with labels, or the document's Body parts written out according to their message type.
 * IsInsideTempFolder gates every attachment write, so an attachment is only written when its full
 * path falls under tempPath's directory. A failing attachment is skipped silently, while other
 * errors end in a message box.
 */
namespace QuabeNex
{
    using StringTable = global::StringTable.StringTable;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using DxlMailExtraction;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true only when file resolves to a path strictly below the directory of tempPath.
        /// For example, with tempPath "C:\tmp\", the file "C:\tmp\a.pdf" gives true, while
        /// "C:\tmp\..\a.pdf" resolves to "C:\a.pdf" and gives false.
        /// </summary>
        private bool IsInsideTempFolder(string file)
        {
            // Appending a character before taking the directory name gives the same folder whether
            // tempPath ends with a separator ("C:\tmp\" becomes "C:\tmp\_", directory "C:\tmp") or
            // ends with a file-name prefix ("C:\tmp\pre" becomes "C:\tmp\pre_", directory
            // "C:\tmp").
            string folder = Path.GetDirectoryName(Path.GetFullPath(this.tempPath + "_"));
            // When no directory can be taken from the path, no file counts as inside it.
            if (string.IsNullOrEmpty(folder))
            {
                return false;
            }
            // The trailing separator keeps a sibling folder from matching by prefix: without it,
            // "C:\tmp" would also match "C:\tmpx\a.pdf".
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder = folder + Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses relative parts and ".." segments, so the prefix test applies
            // to where the file would really be written, not to how its name was spelled.
            string fullPath = Path.GetFullPath(file);
            // The comparison ignores case, as Windows paths do. The length test rejects the folder
            // path itself, so only a name below it passes.
            return fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && (fullPath.Length > folder.Length);
        }
        /// <summary>
        /// Runs when the selection changes. It fills the header labels first, then rebuilds the
        /// attachment list, then writes the body file and points webBrowser at it. Labels are only
        /// changed once a document has been found, so an empty selection leaves the previous
        /// preview on screen.
        /// </summary>
        private void ShowSelectedMessage(object sender, EventArgs e)
        {
            object selectedObject = messageList.SelectedObject;
            // An empty string means that no branch chose a file for the browser. The checks before
            // each navigation rely on this starting value.
            string path = "";
            if (selectedObject == null)
            {
                return;
            }
            // The direct cast sits outside both try blocks, so a selected object of another type
            // throws here rather than reaching a message box.
            clsMessageHeader header = (clsMessageHeader) selectedObject;
            if (header == null)
            {
                return;
            }
            try
            {
                // MessageNumber is used as a list index into whichever source is chosen below, not
                // as a search key.
                int index = header.MessageNumber;
                clsMessageHeader documentHeader = null;
                dxlfiledataobject document = null;
                // With no folder message list, the form-wide dxlFiles and messageHeaders lists are
                // used. Otherwise the selected folder's own parallel lists are used.
                if (this.selectedFolder.MessageList == null)
                {
                    // If dxlFiles is empty, document stays null and the method returns without
                    // changing the preview. An index beyond the list throws, and the outer catch
                    // reports it.
                    if (this.dxlFiles.Count > 0)
                    {
                        document = this.dxlFiles[index];
                        documentHeader = this.messageHeaders[index];
                    }
                }
                else
                {
                    document = this.selectedFolder.MessageList[index];
                    documentHeader = this.selectedFolder.MessageHeaderList[index];
                }
                if (document == null)
                {
                    return;
                }
                // The labels come from the header found in the list at the same index, not from
                // the selected object itself. If that entry is null, the exception is reported by
                // the outer catch.
                this.fromValueLabel.Text = documentHeader.From;
                this.subjectValueLabel.Text = documentHeader.Subject;
                this.dateValueLabel.Text = documentHeader.Date;
                this.toValueLabel.Text = documentHeader.To;
                this.ccValueLabel.Text = documentHeader.Cc;
                this.attachmentList.Items.Clear();
                string messageBody = "";
                try
                {
                    this.attachmentList.Items.Clear();
                    // Each attachment with a file name gets a list entry. Attachments whose
                    // filename is null are skipped entirely.
                    int attachmentCount = document.Attachments.Count;
                    for (int attachmentIndex = 0; attachmentIndex < attachmentCount; attachmentIndex++)
                    {
                        if (document.Attachments[attachmentIndex].filename != null)
                        {
                            string fileName = document.Attachments[attachmentIndex].filename;
                            // Every occurrence of the table string is removed from the name before
                            // it is joined to tempPath.
                            fileName = fileName.Replace(StringTable.Get(12362), "");
                            // This is plain concatenation, so tempPath has to end with a separator
                            // or a file-name prefix for the name to land in the intended folder.
                            string filePath = this.tempPath + fileName;
                            try
                            {
                                // The bytes are written only when data is present and the joined
                                // path stays under the temp folder. Any write failure is
                                // swallowed, so one bad attachment does not stop the others from
                                // being listed.
                                if ((document.Attachments[attachmentIndex].filedata != null) && this.IsInsideTempFolder(filePath))
                                {
                                    this.WriteBytesToFile(filePath, document.Attachments[attachmentIndex].filedata);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                // The entry is added even when no file was written, and its icon
                                // is looked up from the path alone. If adding fails, the
                                // attachment is simply left out of the list.
                                this.attachmentList.Items.Add(fileName, this.iconManager.AddFileIcon(filePath));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // The first doctype branch builds the body from a fixed sequence of named
                    // fields in dxldata rather than from document.Body.
                    if ((document.doctype == StringTable.Get(18464)) || (document.doctype == StringTable.Get(11628)))
                    {
                        string contactHtml = "";
                        // Each block follows one pattern: ExtractBody pulls one field by key, and
                        // a non-empty value is appended as its label string, the value and the
                        // shared closing string 25378. An empty field adds nothing. For example,
                        // if only the first and third fields have values, contactHtml holds just
                        // those two segments, in that order.
                        string str7 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25316));
                        if (!string.IsNullOrEmpty(str7))
                        {
                            contactHtml = contactHtml + StringTable.Get(25338) + str7 + StringTable.Get(25378);
                        }
                        string str8 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25122));
                        if (!string.IsNullOrEmpty(str8))
                        {
                            contactHtml = contactHtml + StringTable.Get(25390) + str8 + StringTable.Get(25378);
                        }
                        string str9 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25434));
                        if (!string.IsNullOrEmpty(str9))
                        {
                            contactHtml = contactHtml + StringTable.Get(25454) + str9 + StringTable.Get(25378);
                        }
                        string str10 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25492));
                        if (!string.IsNullOrEmpty(str10))
                        {
                            contactHtml = contactHtml + StringTable.Get(25516) + str10 + StringTable.Get(25378);
                        }
                        string str11 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25558));
                        if (!string.IsNullOrEmpty(str11))
                        {
                            contactHtml = contactHtml + StringTable.Get(25578) + str11 + StringTable.Get(25378);
                        }
                        string str12 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25616));
                        if (!string.IsNullOrEmpty(str12))
                        {
                            contactHtml = contactHtml + StringTable.Get(25638) + str12 + StringTable.Get(25378);
                        }
                        string str13 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25678));
                        if (!string.IsNullOrEmpty(str13))
                        {
                            contactHtml = contactHtml + StringTable.Get(25696) + str13 + StringTable.Get(25378);
                        }
                        string str14 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25732));
                        if (!string.IsNullOrEmpty(str14))
                        {
                            contactHtml = contactHtml + StringTable.Get(25748) + str14 + StringTable.Get(25378);
                        }
                        string str15 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25782));
                        if (!string.IsNullOrEmpty(str15))
                        {
                            contactHtml = contactHtml + StringTable.Get(25802) + str15 + StringTable.Get(25378);
                        }
                        string str16 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25840));
                        if (!string.IsNullOrEmpty(str16))
                        {
                            contactHtml = contactHtml + StringTable.Get(25878) + str16 + StringTable.Get(25378);
                        }
                        string str17 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25934));
                        if (!string.IsNullOrEmpty(str17))
                        {
                            contactHtml = contactHtml + StringTable.Get(25978) + str17 + StringTable.Get(25378);
                        }
                        string str18 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26040));
                        if (!string.IsNullOrEmpty(str18))
                        {
                            contactHtml = contactHtml + StringTable.Get(26074) + str18 + StringTable.Get(25378);
                        }
                        string str19 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26126));
                        if (!string.IsNullOrEmpty(str19))
                        {
                            contactHtml = contactHtml + StringTable.Get(26156) + str19 + StringTable.Get(25378);
                        }
                        string str20 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26204));
                        if (!string.IsNullOrEmpty(str20))
                        {
                            contactHtml = contactHtml + StringTable.Get(26230) + str20 + StringTable.Get(25378);
                        }
                        string str21 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26274));
                        if (!string.IsNullOrEmpty(str21))
                        {
                            contactHtml = contactHtml + StringTable.Get(26314) + str21 + StringTable.Get(25378);
                        }
                        string str22 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26372));
                        if (!string.IsNullOrEmpty(str22))
                        {
                            contactHtml = contactHtml + StringTable.Get(26390) + str22 + StringTable.Get(25378);
                        }
                        string str23 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26426));
                        if (!string.IsNullOrEmpty(str23))
                        {
                            contactHtml = contactHtml + StringTable.Get(26448) + str23 + StringTable.Get(25378);
                        }
                        string str24 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26488));
                        if (!string.IsNullOrEmpty(str24))
                        {
                            contactHtml = contactHtml + StringTable.Get(26518) + str24 + StringTable.Get(25378);
                        }
                        string str25 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26566));
                        if (!string.IsNullOrEmpty(str25))
                        {
                            contactHtml = contactHtml + StringTable.Get(26576) + str25 + StringTable.Get(25378);
                        }
                        string str26 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26604));
                        if (!string.IsNullOrEmpty(str26))
                        {
                            contactHtml = contactHtml + StringTable.Get(26622) + str26 + StringTable.Get(25378);
                        }
                        string str27 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26658));
                        if (!string.IsNullOrEmpty(str27))
                        {
                            contactHtml = contactHtml + StringTable.Get(26678) + str27 + StringTable.Get(25378);
                        }
                        string str28 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26716));
                        if (!string.IsNullOrEmpty(str28))
                        {
                            contactHtml = contactHtml + StringTable.Get(26728) + str28 + StringTable.Get(25378);
                        }
                        string str29 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26758));
                        if (!string.IsNullOrEmpty(str29))
                        {
                            contactHtml = contactHtml + StringTable.Get(26778) + str29 + StringTable.Get(25378);
                        }
                        string str30 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26816));
                        if (!string.IsNullOrEmpty(str30))
                        {
                            contactHtml = contactHtml + StringTable.Get(26842) + str30 + StringTable.Get(25378);
                        }
                        string str31 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26886));
                        if (!string.IsNullOrEmpty(str31))
                        {
                            contactHtml = contactHtml + StringTable.Get(26906) + str31 + StringTable.Get(25378);
                        }
                        string str32 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(26944));
                        if (!string.IsNullOrEmpty(str32))
                        {
                            contactHtml = contactHtml + StringTable.Get(26968) + str32 + StringTable.Get(25378);
                        }
                        string str33 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27010));
                        if (!string.IsNullOrEmpty(str33))
                        {
                            contactHtml = contactHtml + StringTable.Get(27034) + str33 + StringTable.Get(25378);
                        }
                        string str34 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27076));
                        if (!string.IsNullOrEmpty(str34))
                        {
                            contactHtml = contactHtml + StringTable.Get(27100) + str34 + StringTable.Get(25378);
                        }
                        string str35 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27142));
                        if (!string.IsNullOrEmpty(str35))
                        {
                            contactHtml = contactHtml + StringTable.Get(27164) + str35 + StringTable.Get(25378);
                        }
                        string str36 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27204));
                        if (!string.IsNullOrEmpty(str36))
                        {
                            contactHtml = contactHtml + StringTable.Get(27230) + str36 + StringTable.Get(25378);
                        }
                        string str37 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27274));
                        if (!string.IsNullOrEmpty(str37))
                        {
                            contactHtml = contactHtml + StringTable.Get(27286) + str37 + StringTable.Get(25378);
                        }
                        string str38 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27316));
                        if (!string.IsNullOrEmpty(str38))
                        {
                            contactHtml = contactHtml + StringTable.Get(27330) + str38 + StringTable.Get(25378);
                        }
                        string str39 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27362));
                        if (!string.IsNullOrEmpty(str39))
                        {
                            contactHtml = contactHtml + StringTable.Get(27378) + str39 + StringTable.Get(25378);
                        }
                        string str40 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27412));
                        if (!string.IsNullOrEmpty(str40))
                        {
                            contactHtml = contactHtml + StringTable.Get(27436) + str40 + StringTable.Get(25378);
                        }
                        string str41 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27478));
                        if (!string.IsNullOrEmpty(str41))
                        {
                            contactHtml = contactHtml + StringTable.Get(27520) + str41 + StringTable.Get(25378);
                        }
                        string str42 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27580));
                        if (!string.IsNullOrEmpty(str42))
                        {
                            contactHtml = contactHtml + StringTable.Get(27604) + str42 + StringTable.Get(25378);
                        }
                        string str43 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27646));
                        if (!string.IsNullOrEmpty(str43))
                        {
                            contactHtml = contactHtml + StringTable.Get(27672) + str43 + StringTable.Get(25378);
                        }
                        string str44 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27716));
                        if (!string.IsNullOrEmpty(str44))
                        {
                            contactHtml = contactHtml + StringTable.Get(27746) + str44 + StringTable.Get(25378);
                        }
                        string str45 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27794));
                        if (!string.IsNullOrEmpty(str45))
                        {
                            contactHtml = contactHtml + StringTable.Get(27806) + str45 + StringTable.Get(25378);
                        }
                        string str46 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27836));
                        if (!string.IsNullOrEmpty(str46))
                        {
                            contactHtml = contactHtml + StringTable.Get(27850) + str46 + StringTable.Get(25378);
                        }
                        string str47 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25100));
                        if (!string.IsNullOrEmpty(str47))
                        {
                            contactHtml = contactHtml + StringTable.Get(27882) + str47 + StringTable.Get(25378);
                        }
                        string str48 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(27922));
                        if (!string.IsNullOrEmpty(str48))
                        {
                            contactHtml = contactHtml + StringTable.Get(27956) + str48 + StringTable.Get(25378);
                        }
                        string str49 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28008));
                        if (!string.IsNullOrEmpty(str49))
                        {
                            contactHtml = contactHtml + StringTable.Get(28038) + str49 + StringTable.Get(25378);
                        }
                        string str50 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28086));
                        if (!string.IsNullOrEmpty(str50))
                        {
                            contactHtml = contactHtml + StringTable.Get(28112) + str50 + StringTable.Get(25378);
                        }
                        string str51 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28156));
                        if (!string.IsNullOrEmpty(str51))
                        {
                            contactHtml = contactHtml + StringTable.Get(28190) + str51 + StringTable.Get(25378);
                        }
                        string str52 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28242));
                        if (!string.IsNullOrEmpty(str52))
                        {
                            // Only this last field is passed through CleanMessageText before it is
                            // appended. Every other field is inserted exactly as extracted.
                            contactHtml = contactHtml + StringTable.Get(28260) + this.CleanMessageText(str52) + StringTable.Get(25378);
                        }
                        // This branch, the next branch and part type 12040 below all write to the
                        // same file name under tempPath. Deleting it first makes sure no earlier
                        // preview remains.
                        path = this.tempPath + StringTable.Get(28304);
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        // A StreamWriter opened without append creates or truncates the file even
                        // if nothing is written. The File.Exists check below is therefore true,
                        // and an empty page loads when no field had a value. bodyTextBox gets the
                        // assembled markup string itself.
                        using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
                        {
                            this.bodyTextBox.Text = contactHtml;
                            if (!string.IsNullOrEmpty(contactHtml))
                            {
                                writer.Write(contactHtml);
                                // Closing inside the using block flushes the text before the
                                // browser reads the file. The using's own disposal then has
                                // nothing left to do.
                                writer.Close();
                            }
                        }
                        if ((path != "") && File.Exists(path))
                        {
                            // new Uri turns an absolute path into a file URI. A relative tempPath
                            // would make it throw, and the inner catch would report the error.
                            this.webBrowser.Url = new Uri(path);
                        }
                    }
                    else
                    {
                        // The second doctype branch uses the same field-by-field pattern with its
                        // own keys and labels.
                        if ((document.doctype == StringTable.Get(28326)) || (document.doctype == StringTable.Get(18322)))
                        {
                            string calendarHtml = "";
                            string str54 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28346));
                            if (!string.IsNullOrEmpty(str54))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28376) + str54 + StringTable.Get(25378);
                            }
                            string str55 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28424));
                            if (!string.IsNullOrEmpty(str55))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28450) + str55 + StringTable.Get(25378);
                            }
                            string str56 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28494));
                            if (!string.IsNullOrEmpty(str56))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28530) + str56 + StringTable.Get(25378);
                            }
                            string str57 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28584));
                            if (!string.IsNullOrEmpty(str57))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28614) + str57 + StringTable.Get(25378);
                            }
                            string str58 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28660));
                            if (!string.IsNullOrEmpty(str58))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28682) + str58 + StringTable.Get(25378);
                            }
                            string str59 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(12344));
                            if (!string.IsNullOrEmpty(str59))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28720) + str59 + StringTable.Get(25378);
                            }
                            string str60 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28756));
                            if (!string.IsNullOrEmpty(str60))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28782) + str60 + StringTable.Get(25378);
                            }
                            string str61 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28826));
                            if (!string.IsNullOrEmpty(str61))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28852) + str61 + StringTable.Get(25378);
                            }
                            string str62 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(28896));
                            if (!string.IsNullOrEmpty(str62))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(28932) + str62 + StringTable.Get(25378);
                            }
                            // This field reuses the key and label of the eleventh field in the
                            // first branch, so both document kinds show it the same way.
                            string str63 = this.bodyParser.ExtractBody(document.dxldata, StringTable.Get(25558));
                            if (!string.IsNullOrEmpty(str63))
                            {
                                calendarHtml = calendarHtml + StringTable.Get(25578) + str63 + StringTable.Get(25378);
                            }
                            path = this.tempPath + StringTable.Get(28304);
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                            using (StreamWriter writer2 = new StreamWriter(path, false, Encoding.UTF8))
                            {
                                // bodyTextBox is only updated when some field had a value.
                                // Otherwise it keeps the text from the previous selection, while
                                // the browser shows the empty file.
                                if (!string.IsNullOrEmpty(calendarHtml))
                                {
                                    writer2.Write(calendarHtml);
                                    this.bodyTextBox.Text = calendarHtml;
                                    writer2.Close();
                                }
                            }
                            if ((path != "") && File.Exists(path))
                            {
                                this.webBrowser.Url = new Uri(path);
                            }
                        }
                        else
                        {
                            // Any other doctype is rendered from its Body parts, taken in list
                            // order. A later part that writes the same file replaces what an
                            // earlier one wrote.
                            List<messageBody> body = document.Body;
                            // flag records whether a part of type 12040 produced non-empty cleaned
                            // text. It decides, after the loop, which of the two tracked files the
                            // browser loads.
                            bool flag = false;
                            foreach (messageBody grouping in body)
                            {
                                if (grouping.messagetype == StringTable.Get(12040))
                                {
                                    path = this.tempPath + StringTable.Get(28304);
                                    if (File.Exists(path))
                                    {
                                        File.Delete(path);
                                    }
                                    using (StreamWriter writer3 = new StreamWriter(path, false, Encoding.UTF8))
                                    {
                                        DxlBodyExtractor processor = new DxlBodyExtractor();
                                        // DxlBodyExtractor.CleanText prepares the part's body. Its
                                        // result decides both whether flag is set and what gets
                                        // written.
                                        string txtXMLcont = processor.CleanText(grouping.MessageBody.ToString());
                                        if (!string.IsNullOrEmpty(txtXMLcont))
                                        {
                                            flag = true;
                                            // When the encoding matches this table value, flag is
                                            // still set, but the file stays empty and the part's
                                            // stored body is cleared. Because the part object
                                            // itself is changed, selecting the message again
                                            // passes an empty body to CleanText, and this part no
                                            // longer sets flag.
                                            if (grouping.encoding == StringTable.Get(28986))
                                            {
                                                grouping.MessageBody = "";
                                            }
                                            else
                                            {
                                                writer3.Write(txtXMLcont);
                                            }
                                            writer3.Close();
                                        }
                                    }
                                    continue;
                                }
                                // Parts of type 11426 go to a separate file name. Its path is kept
                                // in messageBody, which the method reuses as a second file path.
                                if (grouping.messagetype == StringTable.Get(11426))
                                {
                                    messageBody = this.tempPath + StringTable.Get(28998);
                                    if (File.Exists(messageBody))
                                    {
                                        File.Delete(messageBody);
                                    }
                                    using (StreamWriter writer4 = new StreamWriter(messageBody, false, Encoding.UTF8))
                                    {
                                        if (!string.IsNullOrEmpty(grouping.MessageBody))
                                        {
                                            if (!string.IsNullOrEmpty(grouping.encoding))
                                            {
                                                // The body is base64-decoded only when the encoding
                                                // matches this table value, and it is decoded once
                                                // for the file and once more for bodyTextBox. In
                                                // this branch, only this part type updates
                                                // bodyTextBox.
                                                if (grouping.encoding == StringTable.Get(29018))
                                                {
                                                    writer4.Write(this.DecodeBase64(grouping.MessageBody));
                                                    this.bodyTextBox.Text = this.DecodeBase64(grouping.MessageBody);
                                                }
                                                else
                                                {
                                                    writer4.Write(grouping.MessageBody);
                                                    this.bodyTextBox.Text = grouping.MessageBody;
                                                }
                                            }
                                            else
                                            {
                                                writer4.Write(grouping.MessageBody);
                                                this.bodyTextBox.Text = grouping.MessageBody;
                                            }
                                            writer4.Close();
                                        }
                                    }
                                    continue;
                                }
                                // Parts of type 11438 write to the same file name as type 12040
                                // parts, but their path is kept in messageBody. If the later part
                                // wins the file, the browser still shows that one file.
                                if (grouping.messagetype == StringTable.Get(11438))
                                {
                                    messageBody = this.tempPath + StringTable.Get(28304);
                                    if (File.Exists(messageBody))
                                    {
                                        File.Delete(messageBody);
                                    }
                                    // The cleaned text replaces the part's stored body in place,
                                    // so later selections of the same message clean text that has
                                    // already been cleaned.
                                    grouping.MessageBody = this.CleanMessageText(grouping.MessageBody);
                                    using (StreamWriter writer5 = new StreamWriter(messageBody, false, Encoding.UTF8))
                                    {
                                        if (!string.IsNullOrEmpty(grouping.MessageBody))
                                        {
                                            writer5.Write(grouping.MessageBody);
                                            writer5.Close();
                                        }
                                    }
                                }
                            }
                            // A non-empty 12040 part makes the browser load path. Otherwise it
                            // loads whichever file messageBody last pointed to. For example, with
                            // one 11426 part and one 12040 part whose cleaned text is empty, flag
                            // stays false and the 11426 file is shown.
                            if (flag)
                            {
                                if ((path != "") && File.Exists(path))
                                {
                                    this.webBrowser.Url = new Uri(path);
                                }
                            }
                            else if ((messageBody != "") && File.Exists(messageBody))
                            {
                                this.webBrowser.Url = new Uri(messageBody);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // This inner catch covers the attachment list and body building. Labels set
                    // above stay on screen when it fires.
                    MessageBox.Show(exception.Message);
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers the list lookups and label updates, including an index
                // outside the chosen lists.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
