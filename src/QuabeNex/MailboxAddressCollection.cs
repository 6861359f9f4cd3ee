namespace QuabeNex
{
	/// <summary>
	/// Represents mailbox address collection.
	/// </summary>
	public class MailboxAddressCollection : System.Collections.IEnumerable
	{
        /// <summary>
        /// This is the owning address. When it is a GroupAddress, each change refreshes that
        /// group's header field.
        /// </summary>
        private Address m_Address;
		private System.Collections.ArrayList mailboxes;

		/// <summary>
		/// Creates a new instance of the MailboxAddressCollection class.
		/// </summary>
		public MailboxAddressCollection()
		{
			mailboxes = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Adds new mailbox to the collection.
		/// </summary>
		/// <param name="mailbox">Mailbox to add.</param>
		public void Add(MailboxAddress mailbox)
		{
			mailboxes.Add(mailbox);
			NotifyGroupChanged();
		}

        internal void NotifyGroupChanged()
        {
            // Without an owner, or when the owner is not a group, changes raise no notification.
            if (m_Address != null)
            {
                if (m_Address is GroupAddress)
                {
                    (m_Address as GroupAddress).UpdateHeaderField();
                }
            }
        }

		/// <summary>
		/// Inserts mailbox to the specified position of the collection.
		/// </summary>
		/// <param name="index">Zero based index where to insert the specified mailbox.</param>
		/// <param name="mailbox">Mailbox to insert.</param>
		public void Insert(int index,MailboxAddress mailbox)
		{
			mailboxes.Insert(index,mailbox);
			NotifyGroupChanged();
		}

		/// <summary>
		/// Removes the mailbox at the specified position.
		/// </summary>
		/// <param name="index">The zero-based index of the mailbox to remove. </param>
		public void Remove(int index)
		{
			mailboxes.RemoveAt(index);
			NotifyGroupChanged();
		}

		/// <summary>
		/// Removes the specified mailbox from the collection.
		/// </summary>
		/// <param name="mailbox">The mailbox to remove from the collection.</param>
		public void Remove(MailboxAddress mailbox)
		{
			mailboxes.Remove(mailbox);
			NotifyGroupChanged();
		}


		/// <summary>
		/// Removes all mailboxes from collection.
		/// </summary>
		public void Clear()
		{
			mailboxes.Clear();
			NotifyGroupChanged();
		}

		/// <summary>
		/// Parses mailbox list and adds result to the collection.
		/// </summary>
		/// <param name="mailboxList">Mailbox list string.</param>
		public void Parse(string mailboxList)
		{
			string[] mailboxes = TextUtils.SplitQuotedString(mailboxList,',');
			// Parsed entries are appended to any existing ones and go straight into the list, so
			// the owning group is not notified here as it is by Add.
			foreach(string mail in mailboxes)
			{
				this.mailboxes.Add(MailboxAddress.Parse(mail));
			}
		}

		/// <summary>
		/// Converts collection to mailboxes list string.
		/// </summary>
		/// <returns>Returns mailbox list string.</returns>
		public string ToMailboxListString()
		{
			string retVal = "";
			for(int i=0;i<mailboxes.Count;i++)
			{
				// Entries are joined with a single comma and no space; an empty collection gives
				// "".
				if(i == mailboxes.Count-1)
				{
					retVal += ((MailboxAddress)mailboxes[i]).MailboxString;
				}
				else
				{
					retVal += ((MailboxAddress)mailboxes[i]).MailboxString + ",";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Implements IEnumerable interface(returnd list enumerator).
		/// </summary>
		/// <returns>Returns collection enumerator..</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
            return mailboxes.GetEnumerator();
		}

		/// <summary>
		/// Gets mailbox from the collection.
		/// </summary>
		public MailboxAddress this[int index]
		{
			get
			{
				return (MailboxAddress)mailboxes[index];
			}
		}

		/// <summary>
		/// Gets number of mailboxes in the collection.
		/// </summary>
		public int Count
		{
			get{ return mailboxes.Count; }
		}
        [System.Runtime.CompilerServices.SpecialName]
        internal Address GetOwner()
        {
            return this.m_Address;
        }

        /// <summary>
        /// Linking the collection to its address lets Add, Insert, Remove and Clear update that
        /// group's header.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetOwner(Address value)
        {
            this.m_Address = value;
        }
    }
}
