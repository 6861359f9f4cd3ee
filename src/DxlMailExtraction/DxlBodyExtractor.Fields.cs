/*
 * Pulls one field's text out of a list of key/value nodes. The first node whose key matches the
 * requested field name is picked, and the loop stops there. A branch chosen by the field name then
 * decodes entities, may cut the text from a marker onward, and passes it through CleanText with a
 * delimiter. The constructor sets up a fixed keyword list and an empty value list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeNex;

namespace DxlMailExtraction
{
    partial class DxlBodyExtractor
    {
        /// <summary>
        /// Filled once by the constructor with a fixed set of item names, several of them beginning
        /// with "$".
        /// </summary>
        private string[] keywords;
        /// <summary>
        /// Starts as an empty list in the constructor.
        /// </summary>
        private List<string> collectedValues;

        /// <summary>
        /// Scans the nodes in order and returns the value of the first node whose lower-cased key
        /// contains fieldName; an empty string comes back when none matches.
        /// </summary>
        public string ExtractBody(List<NodeDataValue> nodes, string fieldName)
        {
            // Every matching branch ends in break, so result only ever holds the text derived from
            // the first matching node.
            string result = "";
            string key;
            string value;

            foreach (NodeDataValue node in nodes)
            {
                // The key is lower-cased, but the branch tests compare fieldName as given. A call
                // with "CC" therefore skips the cc branch and reaches the last branch, which
                // compares against the raw node.Key with case.
                key = node.Key.ToLower();
                value = node.Value;
                // FirstSegment runs before any branch is chosen, so every branch works on its
                // output and not on the raw node value.
                value = FirstSegment(value);
                // The match is a substring test. With fieldName "cc", a node keyed "bcc" that
                // comes before the "cc" node is taken instead.
                if (key.Contains(fieldName.ToLower()) && fieldName == "cc")
                {
                    // Each entity becomes its own character, so CleanText afterwards removes the
                    // ">" of an address.
                    value = value.Replace("&quot;", "\"");
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", ">");
                    result = value;

                    // Contains and IndexOf are ordinal and case-sensitive. For example, "Bcc: x"
                    // is cut to "cc: x", while "CC: x" is left whole.
                    if (value.Contains("cc"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("cc"));
                        }
                        catch { }
                    }
                    // CleanText gets ">" whether or not the text was cut at "cc".
                    result = CleanText(result, ">");
                    break;
                }
                else if (key.Contains(fieldName.ToLower()) && fieldName == "from")
                {
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");

                    result = value;

                    // Both entities were already replaced above, so "&lt;" can no longer be found
                    // and the result stays the whole replaced value.
                    if (value.Contains("&lt;"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("&lt;"));
                        }
                        catch { }
                    }
                    // This branch gives CleanText ">", while the to, bcc and subject branches give
                    // it "<".
                    result = CleanText(result, ">");
                    break;
                }
                else if (key.Contains(fieldName.ToLower()) && fieldName == "to")
                {
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");

                    result = value;

                    // Keeps the text from the first "<" onward. For example, "Name &lt;id" becomes
                    // "Name <id" and then "<id" before CleanText.
                    if (value.Contains("<"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("<"));
                        }
                        catch { }
                    }
                    result = CleanText(result, "<");
                    break;
                }
                else if (key.Contains(fieldName.ToLower()) && fieldName == "bcc")
                {
                    // Handled the same way as the to branch: decode, cut at the first "<", then
                    // CleanText with "<".
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");

                    result = value;

                    if (value.Contains("<"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("<"));
                        }
                        catch { }
                    }
                    result = CleanText(result, "<");
                    break;
                }
                else if (key.Contains(fieldName.ToLower()) && fieldName == "UNREADABLE_FIELD")
                {
                    // Same shape as the to branch, but it uses its own marker literal both as the
                    // cut point and as the CleanText delimiter.
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");

                    result = value;

                    if (value.Contains("UNREADABLE_MARKER"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("UNREADABLE_MARKER"));
                        }
                        catch { }
                    }
                    result = CleanText(result, "UNREADABLE_MARKER");
                    break;
                }
                else if (key.Contains(fieldName.ToLower()) && fieldName == "subject")
                {
                    // Subject text is cut at its first "<" like the address fields, so a subject
                    // without "<" goes to CleanText whole.
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");
                    result = value;

                    if (value.Contains("<"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("<"));
                        }
                        catch { }
                    }
                    result = CleanText(result, "<");

                    break;
                } else if (key.Contains(fieldName.ToLower()) && fieldName == "importance" && key.ToLower().StartsWith(fieldName.ToLower()))
                {
                    // This branch also needs the lower-cased key to start with "importance". A key
                    // such as "$importance" fails that test and falls through to the last branch
                    // instead.
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");
                    // "Low" is tested before "Normal". Text holding neither is returned decoded
                    // but without CleanText.
                    if (value.Contains("Low"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("Low"));
                        }
                        catch { }
                        result = CleanText(result, "Low");
                        break;
                    }
                    else if(value.Contains("Normal"))
                    {
                        try
                        {
                            result = value.Substring(value.IndexOf("Normal"));
                        }
                        catch { }
                        result = CleanText(result, "Normal");
                        break;
                    }
                    else { 
                        result = value;
                        break;
                    }

                }
                else if (node.Key.Contains(fieldName)) {
                    // Catch-all for field names not handled above, and for case mismatches in
                    // them. Unlike the branches above, it tests the raw key with case.
                    value = value.Replace("&lt;", "<");
                    value = value.Replace("&gt;", "<");
                    result = value;
                    // Nodes of type "multivaluenode" go through NormalizeDate, and any exception
                    // there leaves the decoded value as the result. Other nodes get CleanText with
                    // the lower-cased field name.
                    if (node.type == "multivaluenode") { try { result = NormalizeDate(result); } catch { } }
                    else { result = CleanText(result, fieldName.ToLower()); }
                    break;
                }
            }

            return result;
        }

        public DxlBodyExtractor()
        {
            this.keywords = new string[] {"SSI", "AV", "DasherSurveyOptOut2009","DXLDate","EmailBoxAlias","DeliverLocalHRData","PrevBoxes","DrillType","TranCableUnderFront","CalcTractionTo","SendEventOnCreate","$yflags","$UpdatedWhenNotModified","$MessageID","$MessageRevisions","$BBUpdated","$SystemForms"};
            this.collectedValues = new List<string>();
        }
    }
}
