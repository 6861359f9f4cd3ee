/*
 * Turns a DXL (XML) export file into a dxlfiledataobject and provides helpers that post-process
 * the values it holds. ReadDxlFile reads the file and strips default namespace declarations before
 * parsing. It then collects typed values from the item, body and table children of a "document"
 * root into a list of NodeDataValue entries, and decodes the cells of a "keyvalueview" table into
 * AttachmentFile entries. ExtractMessageBodies scans such a NodeDataValue list for body fields and
 * separates the content-type and charset lines from the body text. NormalizeDate re-parses date
 * strings into current-culture text, while CleanText and ToAsciiString flatten strings. The
 * keywords separators used to split row text are a member of the class, shared with the rest of
 * the partial class.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using QuabeNex;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace DxlMailExtraction
{
    partial class DxlBodyExtractor
    {
        /// <summary>
        /// Returns the filled object, or null when parsing or extraction throws; errors from
        /// opening or reading the file happen before the try block and propagate to the caller. The
        /// doctype field is only set when the root carries a doctype attribute, or for a
        /// notes:richtext root.
        /// </summary>
        public dxlfiledataobject ReadDxlFile(string dxlfile)
        {
            dxlfiledataobject _filedataobj = new dxlfiledataobject();
            _filedataobj.filename = dxlfile;
            string _dxlstring = "";
            string _lineData;
            StringBuilder _stringbuilder = new StringBuilder();
            // Reads the file line by line so that a default namespace declaration can be dropped
            // before parsing. That keeps element names unprefixed, so the plain name checks such
            // as "document" and "item" below still match.
            StreamReader reader = System.IO.File.OpenText(dxlfile);
            while (!reader.EndOfStream)
            {
                _lineData = reader.ReadLine();
                // Only the attribute is removed, so an element whose start tag shares a line with
                // an xmlns declaration is kept.
                if (_lineData.ToLower().Contains("xmlns="))
                {
                    _lineData = Regex.Replace(_lineData, "\\s*xmlns=(\"[^\"]*\"|'[^']*')", "", RegexOptions.IgnoreCase);
                }
                // AppendLine rejoins lines with Environment.NewLine, so multi-line text content
                // comes back with that terminator, which is why the table code below strips both
                // "\r\n" and "\n".
                _stringbuilder.AppendLine(_lineData);
            }
            reader.Close();
            _dxlstring = _stringbuilder.ToString();
            List<NodeDataValue> dynamicList = new List<NodeDataValue>();
            List<AttachmentFile> _attachList = new List<AttachmentFile>();

            string docType = "";
            XmlDocument doc = new XmlDocument();
            // With no resolver, a DOCTYPE or entity that points to an external resource is not
            // fetched while loading.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(_dxlstring);

                // Top-level nodes include the XML declaration, any DOCTYPE and comments as well as
                // the root element; only a root named "document" or "notes:richtext" is acted on,
                // and only its direct children are scanned, so deeper elements are never reached.
                foreach (XmlNode topNode in doc.ChildNodes)
                {
                    if (topNode.Name == "document")
                    {
                        foreach (XmlAttribute att in topNode.Attributes)
                        {
                            if (att.Name == "doctype")
                            {
                                docType = att.Value;
                                _filedataobj.doctype = docType;
                            }
                        }
                        if (topNode.HasChildNodes)
                        {
                            foreach (XmlNode fieldNode in topNode.ChildNodes)
                            {
                                // Children other than item, body and table fall through the switch
                                // and add nothing.
                                switch (fieldNode.Name)
                                {
                                    case "item":
                                        if (fieldNode.HasChildNodes)
                                        {
                                            // Each typed value element contributes only its direct
                                            // text nodes: the first argument is the value type
                                            // name and the third is always "#text". CDATA sections
                                            // (named "#cdata-section") and text inside nested
                                            // child elements are skipped, and a value split by a
                                            // child element yields one entry per text piece.
                                            foreach (XmlNode valueNode in fieldNode.ChildNodes)
                                            {
                                                switch (valueNode.Name)
                                                {
                                                    case "text":
                                                        if (valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "#text")
                                                                {
                                                                    dynamicList.Add(CreateNodeData("text", childNode.InnerText, childNode.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "number":
                                                        if (valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "#text")
                                                                {
                                                                    dynamicList.Add(CreateNodeData("number", childNode.InnerText, childNode.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "datetime":
                                                        if (valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "#text")
                                                                {
                                                                    dynamicList.Add(CreateNodeData("datetime", childNode.InnerText, childNode.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "richtext":
                                                        if (valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "#text")
                                                                {
                                                                    dynamicList.Add(CreateNodeData("richtext", childNode.InnerText, childNode.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    // Text held inside child elements of a textlist is
                                                    // not collected, because only text nodes placed
                                                    // directly under it match.
                                                    case "textlist":
                                                        if (valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "#text")
                                                                {
                                                                    dynamicList.Add(CreateNodeData("textlist", childNode.InnerText, childNode.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    // Body content is taken from direct text nodes only, stored
                                    // under the key "#text".
                                    case "body":
                                        if (fieldNode.HasChildNodes)
                                        {
                                            foreach (XmlNode valueNode in fieldNode.ChildNodes)
                                            {
                                                if (valueNode.Name == "#text")
                                                {
                                                    dynamicList.Add(CreateNodeData("#text", valueNode.InnerText, valueNode.Name));
                                                }
                                            }
                                        }
                                        break;
                                    // The branch is chosen by the value of the first attribute,
                                    // whatever that attribute is named, in document order.
                                    case "table":                                        
                                        if (fieldNode.Attributes.Count > 0)
                                        {
                                            if (fieldNode.Attributes[0].Value == "keyvalueview")
                                            {
                                                if (fieldNode.HasChildNodes)
                                                {
                                                    foreach (XmlNode valueNode in fieldNode.ChildNodes)
                                                    {
                                                        if (valueNode.Name == "tbody" && valueNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childNode in valueNode.ChildNodes)
                                                            {
                                                                if (childNode.Name == "tr" && childNode.HasChildNodes)
                                                                {
                                                                    // The row's id attribute becomes the attachment
                                                                    // name; a row without an id gives attachments named
                                                                    // "".
                                                                    string tablename = "";
                                                                    foreach (XmlAttribute xmlatt in childNode.Attributes)
                                                                    {
                                                                        if (xmlatt.Name == "id")
                                                                        {
                                                                            tablename = xmlatt.Value;
                                                                        }
                                                                    }
                                                                    foreach (XmlNode tableNode in childNode.ChildNodes)
                                                                    {
                                                                        if (tableNode.Name == "td")
                                                                        {
                                                                            NodeDataValue _chilnode = new NodeDataValue();
                                                                            // Line breaks are removed before base64 decoding
                                                                            // because the file's lines were rejoined with
                                                                            // AppendLine. Every td cell becomes its own
                                                                            // AttachmentFile, so a row with two cells yields two
                                                                            // attachments sharing the row's id as filename.
                                                                            string value = tableNode.InnerText;
                                                                            value = value.Replace("\r\n", "");
                                                                            value = value.Replace("\n", "");
                                                                            byte[] _imagedata = DecodeBase64Bytes(value);
                                                                            _chilnode.Value = value;
                                                                            AttachmentFile _att = new AttachmentFile();
                                                                            _att.filename = tablename;
                                                                            _att.filedata = _imagedata;
                                                                            _attachList.Add(_att);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // For any other table, the key of every entry is the
                                                // table's first attribute value, or "" when it has
                                                // none, and each row, keyword, datetimelist or
                                                // richtextlist child adds exactly one entry.
                                                if (fieldNode.HasChildNodes)
                                                {
                                                    foreach (XmlNode valueNode in fieldNode.ChildNodes)
                                                    {
                                                        if (valueNode.Name == "row")
                                                        {
                                                            string value = "";
                                                            string key = "";
                                                            // Row content is base64 text; after decoding,
                                                            // newlines and tabs are dropped and only the piece
                                                            // before the first separator from keywords is kept.
                                                            value = DecodeBase64Text(valueNode.InnerText);
                                                            value = ReplaceIn(new StringBuilder(value, value.Length * 2), "\n", "");
                                                            value = value.Replace("\t", "");
                                                            string[] data = value.Split(keywords, StringSplitOptions.RemoveEmptyEntries);
                                                            // Decoded text that is empty or consists only of
                                                            // separators gives an empty value.
                                                            value = data.Length > 0 ? data[0] : "";
                                                            if (fieldNode.Attributes.Count > 0)
                                                            {
                                                                key = fieldNode.Attributes[0].Value.ToString();
                                                            }
                                                            dynamicList.Add(CreateNodeData(key, value, valueNode.Name));
                                                        }
                                                        else if (valueNode.Name == "keyword")
                                                        {
                                                            string value = "";
                                                            string key = "";

                                                            // InnerText concatenates all descendant text with no
                                                            // separator, so several nested values end up run
                                                            // together in one string.
                                                            value = valueNode.InnerText;
                                                            if (fieldNode.Attributes.Count > 0)
                                                            {
                                                                key = fieldNode.Attributes[0].Value.ToString();
                                                            }
                                                            dynamicList.Add(CreateNodeData(key, value, valueNode.Name));
                                                        }
                                                        else if (valueNode.Name == "datetimelist")
                                                        {
                                                            string value = "";
                                                            string key = "";

                                                            value = valueNode.InnerText;
                                                            if (fieldNode.Attributes.Count > 0)
                                                            {
                                                                key = fieldNode.Attributes[0].Value.ToString();
                                                            }
                                                            dynamicList.Add(CreateNodeData(key, value, valueNode.Name));
                                                        }
                                                        else if (valueNode.Name == "richtextlist")
                                                        {
                                                            string value = "";
                                                            string key = "";

                                                            value = valueNode.InnerXml;
                                                            if (fieldNode.Attributes.Count > 0)
                                                            {
                                                                key = fieldNode.Attributes[0].Value.ToString();
                                                            }

                                                            // The stored value begins with the literal
                                                            // "<richtext>" prefix, followed by the text
                                                            // ExtractTextFromXml returns for the element.
                                                            string val = "<richtext>";
                                                            val = val + ExtractTextFromXml(valueNode);
                                                            if (!string.IsNullOrEmpty(val))
                                                            {
                                                                dynamicList.Add(CreateNodeData(key, val, valueNode.Name));
                                                            }
                                                            else
                                                            {                                                               
                                                                dynamicList.Add(CreateNodeData(key, value, valueNode.Name));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    else if (topNode.Name == "notes:richtext")
                    {
                        foreach (XmlAttribute att in topNode.Attributes)
                        {
                            // Only an attribute whose value is exactly "notes:richtext" matches,
                            // so doctype becomes that string; no field data or attachments are
                            // collected for this root.
                            if (att.Value == "notes:richtext")
                            {
                                docType = att.Value;
                                _filedataobj.doctype = docType;
                            }
                        }
                    }
                }
                // Both lists are assigned even when empty, so a successful read never leaves these
                // members null from this method.
                _filedataobj.dxldata = dynamicList;
                _filedataobj.Attachments = _attachList;
                return _filedataobj;
            }
            catch
            {
                // Malformed XML, or an exception thrown by any helper during extraction, discards
                // everything gathered so far.
                return null;
            }
        }
        

        /// <summary>
        /// "\r\n" is removed before "\n" so that no lone "\r" is left behind; Trim runs last to
        /// drop spacing exposed by the removals. An empty replaceString makes String.Replace throw
        /// ArgumentException, and null data throws NullReferenceException.
        /// </summary>
        public string CleanText(string data, string replaceString)
        {
            data = data.Replace("\r\n", "");
            data = data.Replace("\n", "");
            data = data.Replace(replaceString, "");
            data = data.Trim();
            return data;
        }

        /// <summary>
        /// Builds entries only when bodyKey is exactly "body"; any other value, including "Body",
        /// returns an empty list. Field keys match when they contain "body" in any letter case, and
        /// a field with a null key throws at ToLower.
        /// </summary>
        public List<messageBody> ExtractMessageBodies(List<NodeDataValue> dynamicList, string bodyKey)
        {
            string[] texts = { "\r\n" };
            List<messageBody> messageBodyList = new List<messageBody>();
            foreach (NodeDataValue field in dynamicList)
            {
                string key = field.Key.ToLower();
                string values = field.Value;                
                values = FirstSegment(values);
                if (key.Contains(bodyKey.ToLower())&&bodyKey=="body")
                {
                    // For richtext fields, emptiness is tested on the full Value, but the stored
                    // body is the first segment only, with an empty encoding.
                    if (field.type== "richtext")
                    {                    
                        if (!string.IsNullOrEmpty(field.Value.ToString()))
                        {
                            messageBody _newmessageBody = new messageBody();
                            _newmessageBody.messagetype=("richtext");
                            _newmessageBody.encoding = ("");
                            _newmessageBody.MessageBody = (values.ToString());
                            messageBodyList.Add(_newmessageBody);
                        }
                    }
                    else
                    {
                        values = FirstSegment(values);
                        // Splitting on "\r\n" with RemoveEmptyEntries drops blank lines, so the
                        // rebuilt body has no blank lines; lines separated only by "\n" stay
                        // together as one item.
                        string[] data = values.Split(texts, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder sb = new StringBuilder();
                        bool start = false;
                        string encoding = "";
                        string messagetype = "";
                        foreach (string item in data)
                        {
                            string itemline = item;
                            // Charset lines are recognised anywhere in the body, and a later one
                            // overwrites an earlier one.
                            if (itemline.ToLower().Contains("charset="))
                            {
                                // The pattern is matched against the lowercased line and .* runs
                                // to its end, so "Charset=\"UTF-8\"" yields encoding utf-8 once
                                // the prefix and quotes are removed.
                                Regex r = new Regex("(charset=(.*))");
                                Match m = r.Match(itemline.ToLower());
                                if (!m.Success)
                                {
                                    r = new Regex("(charset=(.*))[\r\n]+");
                                    itemline = itemline + Environment.NewLine;
                                    m = r.Match(itemline.ToLower());
                                }
                                if (m.Success)
                                {
                                    string _charset = m.Value;
                                    _charset = _charset.Replace("charset=", "");
                                    if (!string.IsNullOrEmpty(_charset))
                                    {
                                        _charset = _charset.Replace("\"", "");
                                        _charset = _charset.Trim();
                                        encoding = _charset;
                                    }
                                }

                            }
                            // Only the first line containing "contenttype=" is examined; start
                            // becomes true after it even when the pattern does not match, leaving
                            // messagetype "" so that every later line is copied.
                            if (!start && itemline.ToLower().Contains("contenttype="))
                            {
                                // The value must begin directly after "=", and the first
                                // alternative that matches wins, so "contenttype=text/html"
                                // matches "contenttype=text" and gives "text".
                                Regex r = new Regex("contenttype=((html)|(text)|(richtext))");
                                Match m = r.Match(itemline.ToLower());
                                if (!m.Success)
                                {
                                    r = new Regex("contenttype=((html)|(text)|(richtext))[\r\n]+");
                                    itemline = itemline + Environment.NewLine;
                                    m = r.Match(itemline.ToLower());
                                }
                                if (m.Success)
                                {
                                    string _messagetype = m.Value;
                                    _messagetype = _messagetype.Replace("contenttype=", "");
                                    _messagetype = _messagetype.Replace("\r\n", "");
                                    _messagetype = _messagetype.Trim();
                                    if (_messagetype == "text")
                                    {
                                        messagetype = "text";
                                    }
                                    else if (_messagetype == "html")
                                    {
                                        messagetype = "html";
                                    }
                                    else if (_messagetype == "richtext")
                                    {
                                        messagetype = "richtext";
                                    }
                                    else if (_messagetype == "text/plain")
                                    {
                                        messagetype = "text";
                                    }
                                    else if (_messagetype == "text/html")
                                    {
                                        messagetype = "html";
                                    }
                                    else if (_messagetype.ToLower().Contains("boundary"))
                                    {
                                        messagetype = _messagetype;
                                    }
                                    else
                                    {
                                        messagetype = "text";
                                    }
                                    // The header line itself is blanked, so it is appended as an
                                    // empty line rather than copied.
                                    itemline = "";
                                }                                
                                start = true;
                            }
                            // Lines before the content-type line are never copied, and a "text"
                            // body copies nothing at all, so sb stays empty and no entry is
                            // produced for it.
                            if (start && messagetype !="text")
                            {
                                sb.Append(itemline + Environment.NewLine);
                            }
                        }
                        // Example: "ContentType=HTML\r\nCharset=UTF-8\r\n<p>Hi</p>" gives
                        // messagetype html and encoding utf-8, with a body made of an empty line,
                        // "Charset=UTF-8" and "<p>Hi</p>", each ended by Environment.NewLine.
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {

                            messageBody _newmessageBody = new messageBody();
                            _newmessageBody.messagetype=(messagetype);
                            _newmessageBody.encoding = (encoding);
                            _newmessageBody.MessageBody = (sb.ToString());
                            messageBodyList.Add(_newmessageBody);
                        }
                    }
                }
            }

            return messageBodyList;
        }

        /// <summary>
        /// Null, empty or inputs of six characters or fewer come back unchanged; parsed dates are
        /// returned as current-culture DateTime text, and input no attempt can parse becomes "".
        /// </summary>
        public string NormalizeDate(string _datetime)
        {
            if (!string.IsNullOrEmpty(_datetime) && _datetime.Length > 6)
            {
                DateTime _dateret = new DateTime();
                try
                {
                    try
                    {
                        // Keeps the text before the first marker, e.g. "01/02/2009 10:00 EST"
                        // becomes "01/02/2009 10:00 ". Input made only of markers splits into an
                        // empty array, and indexing it throws into the fallback below with the
                        // original string.
                        string[] _datesplit = _datetime.Split(new string[] { "NOT STANDARD!", "UK", "EST" },StringSplitOptions.RemoveEmptyEntries);
                        _datetime = _datesplit[0];                   
                        _dateret = DateTime.Parse(_datetime);
                        _datetime = _dateret.ToString();
                    }
                    catch
                    {
                        // When Parse was the step that failed, _datetime already holds the
                        // truncated text, so the checks below see it rather than the original.
                        if (_datetime.Contains(" GMT") && _datetime.Contains(".0,0"))
                        {
                            string _TEMPDate = "";
                            if (_datetime.Contains(" GMT"))
                            {
                                // Only the text before "GMT" is kept, with its trailing space, as
                                // the first exact format expects. When both exact parses fail,
                                // _dateret keeps its default value and "" is returned.
                                _TEMPDate = _datetime.Split(new string[] { "GMT" }, StringSplitOptions.None)[0];
                            }
                            if (_TEMPDate.Contains(".0,0"))
                            {
                                // Example: "Mon, 05 Jan 2009 10:20:30.0,0 GMT" becomes "Mon, 05
                                // Jan 2009 10:20:30N ", and the format matches N as a literal
                                // character. The null provider means day and month names are read
                                // with the current culture.
                                _TEMPDate = _TEMPDate.Replace(".0,0", "N");
                            }
                            try
                            {
                                _dateret = DateTime.ParseExact(_TEMPDate, "ddd, dd MMM yyyy HH:mm:sN ", null);
                            }
                            catch
                            {
                                // As a second attempt, only the text before the first space is
                                // parsed, using the date-only format.
                                if (_TEMPDate.Contains(' '))
                                {
                                    _TEMPDate = _TEMPDate.Split(' ')[0];
                                    try
                                    {
                                        _dateret = DateTime.ParseExact(_TEMPDate, "ddd, dd MMM yyyy", null);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            _datetime = _dateret == new DateTime() ? "" : _dateret.ToString();
                        }
                        else
                        {
                            // Other strings are parsed again and converted to local time; a result
                            // whose Kind is unspecified is treated as UTC by ToLocalTime, so the
                            // hour can shift. If this Parse throws, the outer catch returns "".
                            DateTime _datederor = DateTime.Parse(_datetime);
                            _datetime = _datederor.ToLocalTime().ToString();
                        }
                    }
                }
                catch
                {
                    _datetime = "";
                }
            }
            return _datetime;
        }

        /// <summary>
        /// Non-ASCII characters are replaced by '?' through the ASCII encoding's replacement
        /// fallback, e.g. "café" becomes "caf?"; a null value throws ArgumentNullException from
        /// GetBytes.
        /// </summary>
        public string ToAsciiString(string value)
        {
            Encoding utf8 = Encoding.UTF8;
            byte[] unicodeBytes = utf8.GetBytes(value);
            byte[] asciiBytes = System.Text.Encoding.Convert(Encoding.UTF8, Encoding.ASCII, unicodeBytes);
            Encoding ascii = Encoding.ASCII;
            return ascii.GetString(asciiBytes);
        }
    }
}
