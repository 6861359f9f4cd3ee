using System.Text;

namespace QuabeNex
{
	/// <summary>
	/// Represents string reader object.
	/// </summary>
	public class StringReader
	{
		string source;
		
		
		/// <summary>
		/// Creates a new instance of the StringReader class.
		/// </summary>
		public StringReader(string source)
		{
			this.source = "";
			this.source = source;
		}

		/// <summary>
		/// Reads from string buffer till reaches delimiter or end of string.
		/// </summary>
		/// <param name="delimiter">Delimiter character.</param>
		/// <returns>Returns readed string.</returns>
		public string QuotedReadToDelimiter(char delimiter)
		{
			StringBuilder retVal = new StringBuilder();
			bool m_InQuotes = false;
			// A delimiter inside double quotes is skipped. The quote characters themselves stay in
			// the returned text.
			for(int i=0;i<source.Length;i++)
			{
				char ch = source[i];
				if(ch == '\"')
				{
					m_InQuotes = !m_InQuotes; // next quota
				}
				if(!m_InQuotes && ch == delimiter)
				{
					string retText = retVal.ToString();
					// Every character read so far was appended, so this drops the returned text
					// plus the delimiter. For "a,b" with ',' this returns "a" and leaves "b".
					source = source.Substring(retText.Length+1);
					return retText;
				}			
				retVal.Append(ch);
			}

			// When no unquoted delimiter is found, the whole remainder is returned and the source
			// is emptied.
			source = "";
			return retVal.ToString();
		}

		/// <summary>
		/// Gets source string.
		/// </summary>
		public string SourceString
		{
			get{ return source; }
		}
	}
}
