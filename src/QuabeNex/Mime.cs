using System.IO;
using System.Text;

namespace QuabeNex
{
	/// <summary>
	/// Represents a MIME message: one main entity, written out as an RFC 2822 message.
	/// </summary>
	public class Mime
	{
		MimeEntity m_MainEntity = new MimeEntity();

		/// <summary>
		/// Gets the message's main entity.
		/// </summary>
		public MimeEntity MainEntity
		{
			get{ return m_MainEntity; }
		}

		/// <summary>
		/// Writes the message to a file, replacing it if it exists.
		/// </summary>
		/// <param name="fileName">File name with path.</param>
		public void ToFile(string fileName)
		{
			StringBuilder message = new StringBuilder();
			message.Append("MIME-Version: 1.0\r\n");
			m_MainEntity.ToStringBuilder(message);
			File.WriteAllText(fileName,message.ToString(),Encoding.ASCII);
		}
	}
}
