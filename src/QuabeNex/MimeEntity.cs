using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace QuabeNex
{
	/// <summary>
	/// Represents one MIME entity: the message itself or one of its body parts.
	/// </summary>
	public class MimeEntity
	{
		AddressList m_From = null;
		AddressList m_To = null;
		AddressList m_Cc = null;
		AddressList m_Bcc = null;
		DateTime m_Date = DateTime.MinValue;
		string m_Subject = null;
		MediaType_enum m_ContentType = MediaType_enum.NotSpecified;
		ContentDisposition_enum m_ContentDisposition = ContentDisposition_enum.NotSpecified;
		ContentTransferEncoding_enum m_ContentTransferEncoding = ContentTransferEncoding_enum.NotSpecified;
		string m_FileName = null;
		string m_Charset = null;
		byte[] m_Data = new byte[0];
		MimeEntityCollection m_ChildEntities = new MimeEntityCollection();

		public AddressList From { get{ return m_From; } set{ m_From = value; } }
		public AddressList To { get{ return m_To; } set{ m_To = value; } }
		public AddressList Cc { get{ return m_Cc; } set{ m_Cc = value; } }
		public AddressList Bcc { get{ return m_Bcc; } set{ m_Bcc = value; } }
		public DateTime Date { get{ return m_Date; } set{ m_Date = value; } }
		public string Subject { get{ return m_Subject; } set{ m_Subject = value; } }
		public MediaType_enum ContentType { get{ return m_ContentType; } set{ m_ContentType = value; } }
		public ContentDisposition_enum ContentDisposition { get{ return m_ContentDisposition; } set{ m_ContentDisposition = value; } }
		public ContentTransferEncoding_enum ContentTransferEncoding { get{ return m_ContentTransferEncoding; } set{ m_ContentTransferEncoding = value; } }
		public string ContentDisposition_FileName { get{ return m_FileName; } set{ m_FileName = value; } }

		/// <summary>
		/// Gets the body parts of a multipart entity.
		/// </summary>
		public MimeEntityCollection ChildEntities
		{
			get{ return m_ChildEntities; }
		}

		/// <summary>
		/// Sets the entity's data to text, kept as UTF-8.
		/// </summary>
		public string DataText
		{
			set
			{
				m_Data = Encoding.UTF8.GetBytes(value);
				m_Charset = "utf-8";
			}
		}

		/// <summary>
		/// Sets the entity's data to the bytes of a file.
		/// </summary>
		/// <param name="fileName">File name with path.</param>
		public void DataFromFile(string fileName)
		{
			m_Data = File.ReadAllBytes(fileName);
		}

		/// <summary>
		/// Appends the entity's header and body, with the body parts of a multipart entity.
		/// </summary>
		internal void ToStringBuilder(StringBuilder retVal)
		{
			AppendAddresses(retVal,"From",m_From);
			AppendAddresses(retVal,"To",m_To);
			AppendAddresses(retVal,"Cc",m_Cc);
			AppendAddresses(retVal,"Bcc",m_Bcc);
			if(m_Date != DateTime.MinValue)
			{
				string zone = m_Date.ToString("zzz",CultureInfo.InvariantCulture).Replace(":","");
				retVal.Append("Date: " + m_Date.ToString("ddd, dd MMM yyyy HH:mm:ss ",CultureInfo.InvariantCulture) + zone + "\r\n");
			}
			if(m_Subject != null)
			{
				retVal.Append("Subject: " + TextUtils.EncodeHeaderText(m_Subject) + "\r\n");
			}

			ParametizedHeaderField contentType = new ParametizedHeaderField("Content-Type",MediaTypeText(m_ContentType));
			if(m_ContentType == MediaType_enum.Multipart_mixed)
			{
				string boundary = "part_" + Guid.NewGuid().ToString("N");
				contentType.ParametersCollection.Add("boundary",boundary);
				retVal.Append(contentType.HeaderText + "\r\n\r\n");
				foreach(MimeEntity entity in m_ChildEntities)
				{
					retVal.Append("--" + boundary + "\r\n");
					entity.ToStringBuilder(retVal);
				}
				retVal.Append("--" + boundary + "--\r\n");
				return;
			}

			if(m_Charset != null)
			{
				contentType.ParametersCollection.Add("charset",m_Charset);
			}
			if(m_FileName != null)
			{
				contentType.ParametersCollection.Add("name",m_FileName);
			}
			retVal.Append(contentType.HeaderText + "\r\n");
			if(m_ContentDisposition == ContentDisposition_enum.Attachment || m_ContentDisposition == ContentDisposition_enum.Inline)
			{
				ParametizedHeaderField disposition = new ParametizedHeaderField("Content-Disposition",m_ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
				if(m_FileName != null)
				{
					disposition.ParametersCollection.Add("filename",m_FileName);
				}
				retVal.Append(disposition.HeaderText + "\r\n");
			}
			if(m_ContentTransferEncoding == ContentTransferEncoding_enum.Base64)
			{
				retVal.Append("Content-Transfer-Encoding: base64\r\n\r\n");
				retVal.Append(Convert.ToBase64String(m_Data,Base64FormattingOptions.InsertLineBreaks) + "\r\n");
			}
			else if(m_ContentTransferEncoding == ContentTransferEncoding_enum.QuotedPrintable)
			{
				retVal.Append("Content-Transfer-Encoding: quoted-printable\r\n\r\n");
				retVal.Append(TextUtils.QuotedPrintableEncode(m_Data) + "\r\n");
			}
			else
			{
				retVal.Append("\r\n" + Encoding.ASCII.GetString(m_Data) + "\r\n");
			}
		}

		static void AppendAddresses(StringBuilder retVal,string name,AddressList addresses)
		{
			if(addresses != null && addresses.Count > 0)
			{
				retVal.Append(name + ": " + addresses.ToAddressListString() + "\r\n");
			}
		}

		static string MediaTypeText(MediaType_enum mediaType)
		{
			switch(mediaType)
			{
				case MediaType_enum.Text_html: return "text/html";
				case MediaType_enum.Application_octet_stream: return "application/octet-stream";
				case MediaType_enum.Multipart_mixed: return "multipart/mixed";
				default: return "text/plain";
			}
		}
	}
}
