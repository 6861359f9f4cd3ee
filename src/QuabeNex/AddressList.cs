using System.Collections.Generic;

namespace QuabeNex
{
	/// <summary>
	/// Represents the addresses of one header field (From, To, Cc, Bcc).
	/// </summary>
	public class AddressList
	{
		List<Address> m_Addresses = new List<Address>();

		/// <summary>
		/// Adds an address to the list.
		/// </summary>
		/// <param name="address">Mailbox or group address.</param>
		public void Add(Address address)
		{
			m_Addresses.Add(address);
		}

		/// <summary>
		/// Gets the number of addresses in the list.
		/// </summary>
		public int Count
		{
			get{ return m_Addresses.Count; }
		}

		/// <summary>
		/// Converts the list to header text, addresses separated by commas.
		/// </summary>
		public string ToAddressListString()
		{
			List<string> parts = new List<string>();
			foreach(Address address in m_Addresses)
			{
				if(address.IsGroupAddress)
				{
					parts.Add(((GroupAddress)address).GroupString);
				}
				else
				{
					parts.Add(((MailboxAddress)address).MailboxString);
				}
			}
			return string.Join(", ",parts.ToArray());
		}
	}
}
