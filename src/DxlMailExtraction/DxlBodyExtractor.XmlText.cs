/*
 * Turns body content into flat strings: SanitizeText blanks control characters and some
 * punctuation and then swaps listed tokens, and the Base64 helpers decode encoded payloads.
 * ExtractTextFromXml walks an XML element's children recursively, adding newlines after most of
 * them and wrapping some in inline tags. It passes ol elements to ConvertElementToText, which
 * builds an ol string with one object wrapper per child. The methods share no fields, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using QuabeNex;

namespace DxlMailExtraction
{
    using StringTable = global::StringTable.StringTable;
    internal partial class DxlBodyExtractor
    {

        /// <summary>
        /// Works in place through the ref parameter and swallows every exception. If tokens is
        /// null, the failure happens after the character pass, so text keeps its blanked characters
        /// but is not trimmed.
        /// </summary>
        private static void SanitizeText(
            ref string text,
            List<string> tokens,
            string replacement,
            string skipToken)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    // The single-character pass runs before the token pass, so a token that
                    // contains any of these characters, such as "a/b", can no longer match once
                    // '/' has become a space.
                    text = text.Replace('\b', ' ')
                        .Replace('\0', ' ')
                        .Replace('\t', ' ')
                        .Replace('\r', ' ')
                        .Replace('\a', ' ')
                        .Replace('\v', ' ')
                        .Replace('\x02', ' ')
                        .Replace('/', ' ')
                        .Replace('\x03', ' ')
            .Replace('(', ' ')
            .Replace(')', ' ')
            .Replace('\x14', ' ')
            .Replace('\x1B', ' ')
            .Replace('\x10', ' ')
            .Replace('\x12', ' ')
            .Replace('\x15', ' ')
            .Replace('\x19', ' ')
            .Replace('\x04', ' ')
            .Replace('\x11', ' ')
            .Replace('\x16', ' ')
            .Replace('\x0F', ' ')
            .Replace('\x19', ' ')
            .Replace('\x0E', ' ')
            .Replace('\x12', ' ')
            .Replace('\x13', ' ');

                    // An empty list skips the token pass entirely, leaving only character blanking
                    // and trimming.
                    if (tokens.Count > 0)
                    {
                        for (int index = 0; index < tokens.Count; ++index)
                        {
                            try
                            {
                                // Entries equal to skipToken or to a lone carriage return are
                                // never replaced.
                                if (tokens[index] != skipToken &&
                                    tokens[index] != "\r")
                                {
                                    // An empty or null token makes string.Replace throw. The inner
                                    // catch drops that single token, and the loop goes on with the
                                    // rest.
                                    text = text.Replace(tokens[index], replacement);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Trimming comes last, so spaces produced at either end by the character or
                    // token passes are removed.
                    text = text.Trim();
                }
            }
            catch
            {
            }
        }




        /// <summary>
        /// Throws FormatException on malformed input and NullReferenceException on null, because
        /// neither is caught here.
        /// </summary>
        public string DecodeBase64Text(string encoded)
        {
            // Convert.FromBase64String skips white space, so line-wrapped input still decodes once
            // its newlines are turned into spaces.
            encoded = encoded.Replace('\n', ' ');
            byte[] numArray = Convert.FromBase64String(encoded);

            // Byte sequences that are not valid UTF-8 decode to replacement characters rather than
            // throwing.
            string @string = System.Text.Encoding.UTF8.GetString(numArray);
            // Embedded NUL characters become spaces, so the decoded length stays the same.
            @string = @string.Replace('\0', ' ');
            return @string;
        }


        public byte[] DecodeBase64Bytes(string encoded)
        {
            // Unlike DecodeBase64Text, newlines are left as they are, because the decoder already
            // ignores white space. Bad input throws FormatException.
            byte[] numArray = Convert.FromBase64String(encoded);

            return numArray;
        }

        /// <summary>
        /// Only copies the three arguments into a new NodeDataValue and does no checks, so null or
        /// empty values pass through unchanged.
        /// </summary>
        public NodeDataValue CreateNodeData(string key, string value, string type)
        {
            return new NodeDataValue()
            {
                Key = key,
                Value = value,
                type = type
            };
        }

        /// <summary>
        /// Reads only the per and filename attributes into an inline style string. For example,
        /// per="2" gives "per:'2';".
        /// </summary>
        public string ConvertElementToText(XmlNode node)
        {
            string style = "";
            if (node.Attributes.Count > 0)
            {
                for (int index = 0; index < node.Attributes.Count; ++index)
                {
                    XmlAttribute attribute = node.Attributes[index];
                    string name = attribute.Name;
                    if (name == "per")
                    {
                        style += attribute.Name + ":'" + attribute.Value + "';";
                    }
                    else if (name == "filename")
                    {
                        style += attribute.Name + ":'" + attribute.Value + "';";
                    }
                }
            }
            // The returned string opens an ol tag but never closes it, and each child is appended
            // as an object element.
            string html = "<ol style=\"" + style + "\">";
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Text, CDATA and comment children, as well as unlisted elements, get the same
                // cleanup: their InnerXml is passed to ReplaceIn with "\r" and "", and then
                // newlines and tabs are removed.
                if (childNode.Name == "#text")
                {
                    string s = childNode.InnerXml;
                    string text = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "").Replace("\n", "").Replace("\t", "");
                    html = html + "<object color='#000000'>" + text + "</object>";
                }
                else if (childNode.Name == "#cdata-section")
                {
                    string s = childNode.InnerXml;
                    string text = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "").Replace("\n", "").Replace("\t", "");
                    html = html + "<object color='#000000'>" + text + "</object>";
                }
                else if (childNode.Name == "#comment")
                {
                    string s = childNode.InnerXml;
                    string text = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "").Replace("\n", "").Replace("\t", "");
                    // Comments are the only branch given the grey colour value #636363.
                    html = html + "<object color='#636363'>" + text + "</object>";
                }
                else if (childNode.Name == StringTable.Get(10582))
                {
                    string s = childNode.InnerXml;
                    string text = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "").Replace("\n", "").Replace("\t", "");
                    // The opening tag for this branch comes from string table entry 10608, while
                    // the closing tag is a plain literal.
                    html = html + StringTable.Get(10608) + text + "</object>";
                }
                else if (childNode.Name == "code")
                {
                    // For code children, the lang attribute's value is kept, and language stays
                    // empty when no such attribute exists, giving lang=''.
                    string language = "";
                    if (childNode.Attributes.Count > 0)
                    {
                        for (int index = 0; index < childNode.Attributes.Count; ++index)
                        {
                            XmlAttribute attribute = childNode.Attributes[index];
                            string name = attribute.Name;
                            if (name == "lang")
                                language = attribute.Value;
                        }
                    }
                    // Unlike the other branches, this one uses InnerText without removing carriage
                    // returns, newlines or tabs, so line breaks inside code are kept.
                    html = html + "<object lang='" + language + "'>" + childNode.InnerText + "</object>";
                }
                else
                {
                    string s = childNode.InnerXml;
                    string text = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "").Replace("\n", "").Replace("\t", "");
                    html = html + "<object color='#000000'>" + text + "</object>";
                }
            }
            return html;
        }

        /// <summary>
        /// Handles each child by its name and recurses into nested elements, so the whole subtree
        /// is visited.
        /// </summary>
        public string ExtractTextFromXml(XmlNode node)
        {
            string text = "";
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // A p with no children adds nothing at all, not even a newline; it is the only
                // case where a child adds no trailing newline.
                if (childNode.Name == "p")
                {
                    // For example, <p>Hi</p> recurses into its text node, which gives "Hi" plus a
                    // newline from the catch-all branch, and then the p adds a second newline.
                    if (childNode.HasChildNodes)
                    {
                        text += this.ExtractTextFromXml(childNode);
                        text += Environment.NewLine;
                    }
                }
                else if (childNode.Name == "br")
                {
                    // A br adds only a line break, whether or not it has children.
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "h1")
                {
                    if (childNode.HasChildNodes)
                        text += this.ExtractTextFromXml(childNode);
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "h2")
                {
                    if (childNode.HasChildNodes)
                        text += this.ExtractTextFromXml(childNode);
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "h3")
                {
                    // Only h3 is wrapped in strong tags, while h1, h2 and strong just pass their
                    // children's text through.
                    if (childNode.HasChildNodes)
                        text = text + "<strong>" + this.ExtractTextFromXml(childNode) + "</strong>";
                    else
                        text = text + "<strong>" + childNode.InnerText + "</strong>";
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "b")
                {
                    if (childNode.HasChildNodes)
                    {
                        // The recursive result is empty only when every child adds nothing, for
                        // example when the only children are empty p elements; InnerText is used
                        // in that case.
                        string childText = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(childText))
                            text += childNode.InnerText;
                        else
                            text += childText;
                    }
                    else
                        text += childNode.InnerText;
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "strong")
                {
                    if (childNode.HasChildNodes)
                        text += this.ExtractTextFromXml(childNode);
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "ol")
                {
                    // Ordered lists are not flattened but converted by ConvertElementToText, so
                    // their output keeps object markup.
                    if (childNode.HasChildNodes)
                        text += this.ConvertElementToText(childNode);
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "i")
                {
                    if (childNode.HasChildNodes)
                    {
                        // When recursion yields nothing, InnerText is appended without the <i>
                        // wrapper.
                        string childText = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(childText))
                            text += childNode.InnerText;
                        else
                            text = text + "<i>" + childText + "</i>";
                    }
                    else
                        text = text + "<i>" + childNode.InnerXml + "</i>";
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "u")
                {
                    if (childNode.HasChildNodes)
                    {
                        string childText = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(childText))
                            text += childNode.InnerText;
                        else
                            text = text + "<u>" + childText + "</u>";
                    }
                    else
                        text = text + "<u>" + childNode.InnerText + "</u>";
                    text += Environment.NewLine;
                }
                else if (childNode.Name == StringTable.Get(10934))
                {
                    if (childNode.HasChildNodes)
                    {
                        string childText = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(childText))
                            text += childNode.InnerText;
                        else
                            text = text + StringTable.Get(10956) + childText + StringTable.Get(10968);
                    }
                    else
                        text = text + StringTable.Get(10956) + childNode.InnerText + StringTable.Get(10968);
                    text += Environment.NewLine;
                }
                else if (childNode.Name == "a")
                {
                    // Builds the anchor's attribute text from href and target only. For example,
                    // href="x" and target="t" give "<a href:'x';target='t';>".
                    string childText = "";
                    if (childNode.Attributes.Count > 0)
                    {
                        for (int index = 0; index < childNode.Attributes.Count; ++index)
                        {
                            XmlAttribute attribute = childNode.Attributes[index];
                            string name = attribute.Name;
                            if (name == "href")
                                childText += attribute.Name + ":'" + attribute.Value + "';";
                            else if (name == "target")
                                childText = childText + "target='" + attribute.Value + "';";
                        }
                    }
                    if (childNode.HasChildNodes)
                        text = text + "<a " + childText + ">" + this.ExtractTextFromXml(childNode) + "</a>";
                    else
                        text = text + "<a " + childText + ">" + childNode.InnerText + "</a>";
                    text += Environment.NewLine;
                }
                else
                {
                    // Catches every other node, including text nodes: these have no children, so
                    // their InnerText is appended and followed by a newline.
                    if (childNode.HasChildNodes)
                    {
                        string childText = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(childText))
                            text += childNode.InnerText;
                        else
                            text += childText;
                    }
                    else
                        text += childNode.InnerText;
                    text += Environment.NewLine;
                }
            }
            // Removes the literal sequence "</a> <a". It also removes strong pairs that contain
            // only a newline, which is what an h3 produces when recursion yields nothing but a
            // line break.
            return text.Replace("</a> <a", "").Replace("<strong>" + Environment.NewLine + "</strong>", "");
        }


    }
}
