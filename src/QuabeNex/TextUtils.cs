using System;
using System.Collections.Generic;
using System.Text;

namespace QuabeNex
{
	/// <summary>
	/// Text helpers for header and body text.
	/// </summary>
	public class TextUtils
	{
		/// <summary>
		/// Splits text at each splitChar that is not inside double quotes.
		/// </summary>
		/// <param name="text">Text to split.</param>
		/// <param name="splitChar">Delimiter character.</param>
		/// <returns>Returns the parts, quotes kept.</returns>
		public static string[] SplitQuotedString(string text,char splitChar)
		{
			List<string> parts = new List<string>();
			StringReader reader = new StringReader(text);
			while(reader.SourceString.Length > 0)
			{
				parts.Add(reader.QuotedReadToDelimiter(splitChar));
			}
			return parts.ToArray();
		}

		/// <summary>
		/// Makes a display name or parameter value fit for a header: ASCII text is quoted, other
		/// text becomes an RFC 2047 encoded word.
		/// </summary>
		public static string QuoteText(string text)
		{
			if(!IsAscii(text))
			{
				return EncodeWord(text);
			}
			return "\"" + text.Replace("\\","\\\\").Replace("\"","\\\"") + "\"";
		}

		/// <summary>
		/// Gives unstructured header text (a subject) as it is when ASCII, else as an RFC 2047
		/// encoded word.
		/// </summary>
		public static string EncodeHeaderText(string text)
		{
			return IsAscii(text) ? text : EncodeWord(text);
		}

		static string EncodeWord(string text)
		{
			return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "?=";
		}

		static bool IsAscii(string text)
		{
			foreach(char c in text)
			{
				if(c > 126 || (c < 32 && c != '\t'))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Encodes data as quoted-printable (RFC 2045): lines of at most 76 characters, CRLF line
		/// breaks kept as hard breaks.
		/// </summary>
		public static string QuotedPrintableEncode(byte[] data)
		{
			StringBuilder retVal = new StringBuilder();
			int lineLength = 0;
			for(int i=0;i<data.Length;i++)
			{
				byte b = data[i];
				if(b == '\r' && i + 1 < data.Length && data[i + 1] == '\n')
				{
					retVal.Append("\r\n");
					lineLength = 0;
					i++;
					continue;
				}
				bool lineEnd = (i + 1 == data.Length) || data[i + 1] == '\r';
				string encoded;
				if((b >= 33 && b <= 126 && b != '=') || ((b == ' ' || b == '\t') && !lineEnd))
				{
					encoded = ((char)b).ToString();
				}
				else
				{
					encoded = "=" + b.ToString("X2");
				}
				if(lineLength + encoded.Length > 75)
				{
					retVal.Append("=\r\n");
					lineLength = 0;
				}
				retVal.Append(encoded);
				lineLength += encoded.Length;
			}
			return retVal.ToString();
		}
	}
}
