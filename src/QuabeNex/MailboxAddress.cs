namespace QuabeNex
{
	/// <summary>
	/// Represents a mailbox address: an e-mail address with an optional display name.
	/// </summary>
	public class MailboxAddress : Address
	{
		string m_DisplayName = "";
		string m_EmailAddress = "";

		/// <summary>
		/// Creates a new instance of the MailboxAddress class.
		/// </summary>
		/// <param name="emailAddress">E-mail address.</param>
		public MailboxAddress(string emailAddress) : this("",emailAddress)
		{
		}

		/// <summary>
		/// Creates a new instance of the MailboxAddress class.
		/// </summary>
		/// <param name="displayName">Display name.</param>
		/// <param name="emailAddress">E-mail address.</param>
		public MailboxAddress(string displayName,string emailAddress) : base(false)
		{
			m_DisplayName = displayName.Trim();
			m_EmailAddress = emailAddress.Trim();
		}

		/// <summary>
		/// Parses a mailbox like "Name &lt;a@b.c&gt;", "\"Name\" &lt;a@b.c&gt;" or "a@b.c".
		/// </summary>
		/// <param name="mailbox">Mailbox text.</param>
		/// <returns>Returns the parsed mailbox.</returns>
		public static MailboxAddress Parse(string mailbox)
		{
			mailbox = mailbox.Trim();
			int start = mailbox.LastIndexOf('<');
			if(start == -1)
			{
				return new MailboxAddress(mailbox);
			}
			string displayName = mailbox.Substring(0,start).Trim().Trim('\"');
			string emailAddress = mailbox.Substring(start + 1).TrimEnd('>');
			return new MailboxAddress(displayName,emailAddress);
		}

		/// <summary>
		/// Gets the mailbox as header text. A display name that is not ASCII is encoded.
		/// </summary>
		public string MailboxString
		{
			get
			{
				if(m_DisplayName == "")
				{
					return m_EmailAddress;
				}
				return TextUtils.QuoteText(m_DisplayName) + " <" + m_EmailAddress + ">";
			}
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		public string DisplayName
		{
			get{ return m_DisplayName; }
		}

		/// <summary>
		/// Gets the e-mail address.
		/// </summary>
		public string EmailAddress
		{
			get{ return m_EmailAddress; }
		}
	}
}
