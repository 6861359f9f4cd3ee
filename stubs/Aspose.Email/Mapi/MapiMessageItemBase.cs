// Stand-in for Aspose.Email: what every MAPI item (mail, contact, calendar entry, task) shares,
// and the MSG form a PST folder stores it in.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email.Mapi
{
    public abstract class MapiMessageItemBase
    {
        private string subject = "";

        public virtual string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Body { get; set; }

        internal BodyContentType BodyType;

        public List<MapiAttachment> Attachments { get; } = new List<MapiAttachment>();

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            Body = content;
            BodyType = contentType;
        }

        /// <summary>Writes the item as an Outlook .msg file.</summary>
        internal abstract void SaveMsg(Stream stream);

        /// <summary>Puts the body and attachments on a MsgKit item before it is saved.</summary>
        internal void FillMsg(MsgKit.Email item)
        {
            if (BodyType == BodyContentType.Html)
            {
                item.BodyHtml = Body;
            }
            else
            {
                item.BodyText = Body;
            }
            foreach (MapiAttachment attachment in Attachments)
            {
                item.Attachments.Add(new MemoryStream(attachment.BinaryData), attachment.FileName);
            }
        }

        internal static MsgKit.Sender NoSender()
        {
            return new MsgKit.Sender("", "");
        }
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }
}
