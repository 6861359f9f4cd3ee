/*
 * Carries the summary of one message for listing: its number, two string tags, attachment and mail
 * flags, and sender, recipients, copies, subject and date as text, each as a plain get and set
 * property.
 */
namespace QuabeNex
{
    public class clsMessageHeader
    {

        /// <summary>
        /// Until set, the number is 0, both flags are false and every string is null.
        /// </summary>
        int m_no;
        string m_szTYPE;
        string m_cPath;
        bool m_Att;
        bool m_Mail;
        string m_From;
        string m_To;
        string m_Cc;
        string m_Subject;
        string m_Date;

        public int MessageNumber { get { return m_no; } set { m_no = value; } }
        public string szTYPE { get { return m_szTYPE; } set { m_szTYPE = value; } }
        public string cPath { get { return m_cPath; } set { m_cPath = value; } }
        public bool HasAttachment { get { return m_Att; } set { m_Att = value; } }
        public bool Mail { get { return m_Mail; } set { m_Mail = value; } }
        public string From { get { return m_From; } set { m_From = value; } }
        public string To { get { return m_To; } set { m_To = value; } }
        public string Cc { get { return m_Cc; } set { m_Cc = value; } }
        public string Subject { get { return m_Subject; } set { m_Subject = value; } }
        /// <summary>
        /// The date is text, so ordering by it sorts by characters rather than by time.
        /// </summary>
        public string Date { get { return m_Date; } set { m_Date = value; } }
    }
}
