namespace QuabeNex
{
	/// <summary>
	/// Base of the addresses an AddressList holds: a single mailbox or a named group of mailboxes.
	/// </summary>
	public abstract class Address
	{
		bool m_GroupAddress = false;

		/// <summary>
		/// Creates a new instance of the Address class.
		/// </summary>
		/// <param name="groupAddress">Whether the address is a group address.</param>
		protected Address(bool groupAddress)
		{
			m_GroupAddress = groupAddress;
		}

		/// <summary>
		/// Gets if the address is a GroupAddress, otherwise it is a MailboxAddress.
		/// </summary>
		public bool IsGroupAddress
		{
			get{ return m_GroupAddress; }
		}
	}
}
