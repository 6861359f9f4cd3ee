namespace QuabeNex
{
	/// <summary>
	/// Represents a group address: "display name: mailbox,mailbox;".
	/// </summary>
	public class GroupAddress : Address
	{
		string m_DisplayName = "";
		string m_GroupString = "";
		MailboxAddressCollection m_GroupMembers = null;

		/// <summary>
		/// Creates a new instance of the GroupAddress class.
		/// </summary>
		public GroupAddress() : base(true)
		{
			m_GroupMembers = new MailboxAddressCollection();
			m_GroupMembers.SetOwner(this);
			UpdateHeaderField();
		}

		/// <summary>
		/// Rebuilds the group's header text from its display name and members. The member
		/// collection calls this after each change.
		/// </summary>
		internal void UpdateHeaderField()
		{
			m_GroupString = TextUtils.QuoteText(m_DisplayName) + ":" + m_GroupMembers.ToMailboxListString() + ";";
		}

		/// <summary>
		/// Gets or sets the group's display name.
		/// </summary>
		public string DisplayName
		{
			get{ return m_DisplayName; }
			set{ m_DisplayName = value; UpdateHeaderField(); }
		}

		/// <summary>
		/// Gets the group's members.
		/// </summary>
		public MailboxAddressCollection GroupMembers
		{
			get{ return m_GroupMembers; }
		}

		/// <summary>
		/// Gets the group as header text.
		/// </summary>
		public string GroupString
		{
			get{ return m_GroupString; }
		}
	}
}
