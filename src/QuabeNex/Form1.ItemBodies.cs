/*
 * Turns the body sections parsed from an item's DXL data into body content on Aspose MAPI tasks,
 * calendar entries and messages. The three ApplyBodiesTo methods differ only in the item type they
 * write to. Each one calls bodyParser to split fileData.dxldata into sections and stores the list
 * back in fileData.Body. It then walks the sections in order, choosing one of three handlers by
 * messagetype and setting the item's body as HTML or plain text. CleanHtmlText is a separate
 * ordered chain of literal and regex substitutions ending in a trim.
 */
using System;
using System.Management;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DxlMailExtraction;

namespace QuabeNex
{
    public partial class Form1 : Form
    {
        #region Message bodies

        /// <summary>
        /// Gets its result by running every substitution below in a fixed order on the same string,
        /// so each step sees the output of the ones before it. Reordering the steps can change what
        /// later patterns match.
        /// </summary>
        private string CleanHtmlText(string text)
        {
            // These two literal Replace calls are case-sensitive, unlike the regex steps further
            // down, which all pass IgnoreCase.
            text = text.Replace(StringTable.StringTable.Get(29102), "");
            text = text.Replace(StringTable.StringTable.Get(29116), "");
            text = text.Replace(StringTable.StringTable.Get(29132), StringTable.StringTable.Get(29148));
            // Singleline lets "." match newlines, so each pattern can match across line breaks in
            // the markup. The replacement strings differ per step, so the steps are not
            // interchangeable.
            text = Regex.Replace(text, StringTable.StringTable.Get(29166), StringTable.StringTable.Get(10394), RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.StringTable.Get(29196), StringTable.StringTable.Get(10756), RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.StringTable.Get(29220), StringTable.StringTable.Get(10394), RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.StringTable.Get(29246), StringTable.StringTable.Get(25378), RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // These three regex steps delete their matches outright instead of substituting text.
            text = Regex.Replace(text, StringTable.StringTable.Get(29274), "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.StringTable.Get(29342), "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.StringTable.Get(29392), "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // The token was already replaced at the top of the method, so only occurrences that
            // the regex steps in between produced or exposed are left for this step to remove.
            text = text.Replace(StringTable.StringTable.Get(29132), "");
            // The last regex removal runs before the trim, so whitespace it exposes at either end
            // is also dropped. Empty input stays empty.
            text = Regex.Replace(text, StringTable.StringTable.Get(30008), "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = text.Trim();
            return text;
        }
        /// <summary>
        /// Parses the sections and writes them into the task one by one. Each SetBodyContent call
        /// sets the task's body again, so when several sections qualify, the content set last is
        /// what the task holds. Sections whose messagetype matches none of the three branches are
        /// skipped without effect.
        /// </summary>
        private void ApplyBodiesToTask(Aspose.Email.Mapi.MapiTask item, dxlfiledataobject fileData)
        {
            // Any exception, including one from parsing, decoding or a null MessageBody in the
            // first branch, is shown, and the item keeps whatever body had been set before the
            // failure.
            try
            {
                // Overwrites fileData.Body, so after this call the caller's data object holds the
                // parsed sections together with the edits the loop makes to them.
                fileData.Body = bodyParser.ExtractMessageBodies(fileData.dxldata, StringTable.StringTable.Get(11646));
                foreach (messageBody body in fileData.Body)
                {
                    // For this type the section is cleaned first, and only then is its encoding
                    // checked. A section that cleans to null or empty sets nothing and leaves the
                    // section unchanged.
                    if (body.messagetype == StringTable.StringTable.Get(12040))
                    {
                        // A new extractor is created for each matching section; no extractor state
                        // carries over between sections.
                        DxlBodyExtractor extractor = new DxlBodyExtractor();
                        string cleaned = extractor.CleanText(body.MessageBody.ToString());
                        if (!string.IsNullOrEmpty(cleaned))
                        {
                            cleaned = cleaned.Trim();
                            // With this encoding the cleaned text is discarded. The section's own
                            // MessageBody is cleared, and the item's body is left as it was.
                            if (body.encoding == StringTable.StringTable.Get(28986))
                            {
                                body.MessageBody = "";
                            }
                            else
                            {
                                item.SetBodyContent(cleaned, Aspose.Email.Mapi.BodyContentType.Html);
                            }

                        }

                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11426))
                    {
                        // Null or empty text is skipped, so an empty section of this type never
                        // clears a body set earlier.
                        if (!string.IsNullOrEmpty(body.MessageBody))
                        {
                            if (!string.IsNullOrEmpty(body.encoding))
                            {
                                // Only this one encoding value is decoded through DecodeBase64.
                                // Any other non-empty encoding and a missing encoding both pass
                                // the raw text through unchanged, which is why the two branches
                                // below do the same thing.
                                if (body.encoding == StringTable.StringTable.Get(29018))
                                {
                                    item.SetBodyContent(DecodeBase64(body.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                                else
                                {
                                    item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }

                        }
                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11438))
                    {
                        // The cleaned text is written back into the section before it is set as
                        // HTML, so fileData.Body afterwards holds the cleaned form rather than the
                        // parsed original.
                        body.MessageBody = CleanMessageText(body.MessageBody);
                        item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Identical steps to ApplyBodiesToTask, applied to a MapiCalendar. Each qualifying section
        /// sets the calendar's body again, and sections of unmatched types are ignored.
        /// </summary>
        private void ApplyBodiesToCalendar(Aspose.Email.Mapi.MapiCalendar item, dxlfiledataobject fileData)
        {
            // As in the task version, failures are shown and leave any body already set on the
            // item.
            try
            {
                // Like the task version, this replaces fileData.Body with the freshly parsed list.
                // The loop below may then clear or rewrite entries of that list.
                fileData.Body = bodyParser.ExtractMessageBodies(fileData.dxldata, StringTable.StringTable.Get(11646));
                foreach (messageBody body in fileData.Body)
                {
                    if (body.messagetype == StringTable.StringTable.Get(12040))
                    {
                        DxlBodyExtractor extractor = new DxlBodyExtractor();
                        string cleaned = extractor.CleanText(body.MessageBody.ToString());
                        if (!string.IsNullOrEmpty(cleaned))
                        {
                            cleaned = cleaned.Trim();
                            // The cleaned text is dropped for this encoding, and only the section
                            // is emptied.
                            if (body.encoding == StringTable.StringTable.Get(28986))
                            {
                                body.MessageBody = "";
                            }
                            else
                            {
                                item.SetBodyContent(cleaned, Aspose.Email.Mapi.BodyContentType.Html);
                            }

                        }

                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11426))
                    {
                        if (!string.IsNullOrEmpty(body.MessageBody))
                        {
                            if (!string.IsNullOrEmpty(body.encoding))
                            {
                                // Only this encoding is base64-decoded; every other value is used
                                // as plain text unchanged.
                                if (body.encoding == StringTable.StringTable.Get(29018))
                                {
                                    item.SetBodyContent(DecodeBase64(body.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                                else
                                {
                                    item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }

                        }
                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11438))
                    {
                        body.MessageBody = CleanMessageText(body.MessageBody);
                        item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same sequence again for a MapiMessage. The message's body ends up as whatever the last
        /// qualifying section set.
        /// </summary>
        private void ApplyBodiesToMessage(Aspose.Email.Mapi.MapiMessage item, dxlfiledataobject fileData)
        {
            // As in the other two methods, any exception is shown, and a failed section leaves the
            // message with its earlier body.
            try
            {
                // The parsed list replaces fileData.Body here too, so the caller sees the sections
                // after the loop has edited them.
                fileData.Body = bodyParser.ExtractMessageBodies(fileData.dxldata, StringTable.StringTable.Get(11646));
                foreach (messageBody body in fileData.Body)
                {
                    if (body.messagetype == StringTable.StringTable.Get(12040))
                    {
                        DxlBodyExtractor extractor = new DxlBodyExtractor();
                        string cleaned = extractor.CleanText(body.MessageBody.ToString());
                        if (!string.IsNullOrEmpty(cleaned))
                        {
                            cleaned = cleaned.Trim();
                            if (body.encoding == StringTable.StringTable.Get(28986))
                            {
                                body.MessageBody = "";
                            }
                            else
                            {
                                item.SetBodyContent(cleaned, Aspose.Email.Mapi.BodyContentType.Html);
                            }

                        }

                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11426))
                    {
                        // Empty text is skipped rather than written, which keeps any earlier body
                        // in place.
                        if (!string.IsNullOrEmpty(body.MessageBody))
                        {
                            if (!string.IsNullOrEmpty(body.encoding))
                            {
                                if (body.encoding == StringTable.StringTable.Get(29018))
                                {
                                    item.SetBodyContent(DecodeBase64(body.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                                else
                                {
                                    item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }

                        }
                    }
                    else if (body.messagetype == StringTable.StringTable.Get(11438))
                    {
                        // Storing the cleaned text back keeps fileData.Body consistent with what
                        // is set on the message.
                        body.MessageBody = CleanMessageText(body.MessageBody);
                        item.SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
