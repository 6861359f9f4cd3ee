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

                    if (tokens.Count > 0)
                    {
                        for (int index = 0; index < tokens.Count; ++index)
                        {
                            try
                            {
                                if (tokens[index] != skipToken &&
                                    tokens[index] != "\r")
                                {
                                    text = text.Replace(tokens[index], replacement);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    text = text.Trim();
                }
            }
            catch
            {
            }
        }




        public string DecodeBase64Text(string encoded)
        {
            encoded = encoded.Replace('\n', ' ');
            byte[] numArray = Convert.FromBase64String(encoded);

            string @string = System.Text.Encoding.UTF8.GetString(numArray);
            @string = @string.Replace('\0', ' ');
            return @string;
        }


        public byte[] DecodeBase64Bytes(string encoded)
        {
            byte[] numArray = Convert.FromBase64String(encoded);

            return numArray;
        }

        public NodeDataValue CreateNodeData(string key, string value, string type)
        {
            return new NodeDataValue()
            {
                Key = key,
                Value = value,
                type = type
            };
        }

        public string ConvertElementToText(XmlNode node)
        {
            string str1 = "<ol style=\"";
            string str2 = "";
            if (node.Attributes.Count > 0)
            {
                for (int index = 0; index < node.Attributes.Count; ++index)
                {
                    XmlAttribute attribute = node.Attributes[index];
                    string name = attribute.Name;
                    if (name == "per")
                    {
                        str2 += attribute.Name + ":'" + attribute.Value + "';";
                    }
                    else if (name == "filename")
                    {
                        str2 += attribute.Name + ":'" + attribute.Value + "';";
                    }
                }
            }
            string str3 = str1 + str2 + "\">";
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "#text")
                {
                    string s = childNode.InnerXml;
                    string s2 = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "");
                    string s3 = s2.Replace("\n", "");
                    string s4 = s3.Replace("\t", "");
                    string s5 = s4.Replace("\r", "");
                    str3 = str3 + "<object color='#000000'>" + s5 + "</object>";
                }
                else if (childNode.Name == "#cdata-section")
                {
                    string s = childNode.InnerXml;
                    string s2 = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "");
                    string s3 = s2.Replace("\n", "");
                    string s4 = s3.Replace("\t", "");
                    string s5 = s4.Replace("\r", "");
                    str3 = str3 + "<object color='#000000'>" + s5 + "</object>";
                }
                else if (childNode.Name == "#comment")
                {
                    string s = childNode.InnerXml;
                    string s2 = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "");
                    string s3 = s2.Replace("\n", "");
                    string s4 = s3.Replace("\t", "");
                    string s5 = s4.Replace("\r", "");
                    str3 = str3 + "<object color='#636363'>" + s5 + "</object>";
                }
                else if (childNode.Name == StringTable.Get(10582))
                {
                    string s = childNode.InnerXml;
                    string s2 = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "");
                    string s3 = s2.Replace("\n", "");
                    string s4 = s3.Replace("\t", "");
                    string s5 = s4.Replace("\r", "");
                    str3 = str3 + StringTable.Get(10608) + s5 + "</object>";
                }
                else if (childNode.Name == "code")
                {
                    string str4 = "";
                    if (childNode.Attributes.Count > 0)
                    {
                        for (int index = 0; index < childNode.Attributes.Count; ++index)
                        {
                            XmlAttribute attribute = childNode.Attributes[index];
                            string name = attribute.Name;
                            if (name == "lang")
                                str4 = attribute.Value;
                        }
                    }
                    str3 = str3 + "<object lang='" + str4 + "'>" + childNode.InnerText + "</object>";
                }
                else
                {
                    string s = childNode.InnerXml;
                    string s2 = ReplaceIn(new StringBuilder(s, s.Length * 2), "\r", "");
                    string s3 = s2.Replace("\n", "");
                    string s4 = s3.Replace("\t", "");
                    string s5 = s4.Replace("\r", "");
                    str3 = str3 + "<object color='#000000'>" + s5 + "</object>";
                }
            }
            return str3;
        }

        public string ExtractTextFromXml(XmlNode node)
        {
            string str1 = "";
            bool flag = true;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "p")
                {
                    if (childNode.HasChildNodes)
                    {
                        str1 += this.ExtractTextFromXml(childNode);
                        if (flag)
                            str1 += Environment.NewLine;
                    }
                }
                else if (childNode.Name == "br")
                {
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "h1")
                {
                    if (childNode.HasChildNodes)
                        str1 += this.ExtractTextFromXml(childNode);
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "h2")
                {
                    if (childNode.HasChildNodes)
                        str1 += this.ExtractTextFromXml(childNode);
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "h3")
                {
                    if (childNode.HasChildNodes)
                        str1 = str1 + "<strong>" + this.ExtractTextFromXml(childNode) + "</strong>";
                    else
                        str1 = str1 + "<strong>" + childNode.InnerText + "</strong>";
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "b")
                {
                    if (childNode.HasChildNodes)
                    {
                        string str2 = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(str2))
                            str1 += childNode.InnerText;
                        else
                            str1 += str2;
                    }
                    else
                        str1 += childNode.InnerText;
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "strong")
                {
                    if (childNode.HasChildNodes)
                        str1 += this.ExtractTextFromXml(childNode);
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "ol")
                {
                    if (childNode.HasChildNodes)
                        str1 += this.ConvertElementToText(childNode);
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "i")
                {
                    if (childNode.HasChildNodes)
                    {
                        string str2 = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(str2))
                            str1 += childNode.InnerText;
                        else
                            str1 = str1 + "<i>" + str2 + "</i>";
                    }
                    else
                        str1 = str1 + "<i>" + childNode.InnerXml + "</i>";
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "u")
                {
                    if (childNode.HasChildNodes)
                    {
                        string str2 = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(str2))
                            str1 += childNode.InnerText;
                        else
                            str1 = str1 + "<u>" + str2 + "</u>";
                    }
                    else
                        str1 = str1 + "<u>" + childNode.InnerText + "</u>";
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == StringTable.Get(10934))
                {
                    if (childNode.HasChildNodes)
                    {
                        string str2 = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(str2))
                            str1 += childNode.InnerText;
                        else
                            str1 = str1 + StringTable.Get(10956) + str2 + StringTable.Get(10968);
                    }
                    else
                        str1 = str1 + StringTable.Get(10956) + childNode.InnerText + StringTable.Get(10968);
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else if (childNode.Name == "a")
                {
                    string str2 = "";
                    if (childNode.Attributes.Count > 0)
                    {
                        for (int index = 0; index < childNode.Attributes.Count; ++index)
                        {
                            XmlAttribute attribute = childNode.Attributes[index];
                            string name = attribute.Name;
                            if (name == "href")
                                str2 += attribute.Name + ":'" + attribute.Value + "';";
                            else if (name == "target")
                                str2 = str2 + "target='" + attribute.Value + "';";
                        }
                    }
                    if (childNode.HasChildNodes)
                        str1 = str1 + "<a " + str2 + ">" + this.ExtractTextFromXml(childNode) + "</a>";
                    else
                        str1 = str1 + "<a " + str2 + ">" + childNode.InnerText + "</a>";
                    if (flag)
                        str1 += Environment.NewLine;
                }
                else
                {
                    if (childNode.HasChildNodes)
                    {
                        string str2 = this.ExtractTextFromXml(childNode);
                        if (string.IsNullOrEmpty(str2))
                            str1 += childNode.InnerText;
                        else
                            str1 += str2;
                    }
                    else
                        str1 += childNode.InnerText;
                    if (flag)
                        str1 += Environment.NewLine;
                }
            }
            string str3 = str1.Replace("</a> <a", "");
            return str3.Replace("<strong>" + Environment.NewLine + "</strong>", "");
        }


    }
}
