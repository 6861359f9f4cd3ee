/*
 * Holds one license record as ten string properties, each a plain get and set over its own private
 * field. Nothing is validated, parsed or converted, so a caller gets back exactly what it
 * assigned.
 */
using System.Windows;

namespace QuabeNex
{
    public class Lisense
    {
        /// <summary>
        /// None of these fields has an initializer, so each starts as null; reading a property
        /// before it is set returns null, not an empty string.
        /// </summary>
        private string m_Product;
        private string m_Plan;
        private string m_email_id;
        private string m_machine_id;
        private string m_serial_no;
        private string m_start_date;
        private string m_expire_date;
        private string m_signature;
        private string m_STATUS;
        private string m_OffLineKey;

        // getter and setters
        public string Product
        {
            get { return m_Product; }
            set { m_Product = value; }
        }
        public string Plan
        {
            get { return m_Plan; }
            set { m_Plan = value; }
        }
        public string email_id
        {
            get { return m_email_id; }
            set { m_email_id = value; }
        }
        public string machine_id
        {
            get { return m_machine_id; }
            set { m_machine_id = value; }
        }
        public string serial_no
        {
            get { return m_serial_no; }
            set { m_serial_no = value; }
        }
        /// <summary>
        /// Start and expiry dates are kept as raw text, so comparing two of them compares
        /// characters rather than points in time.
        /// </summary>
        public string start_date
        {
            get { return m_start_date; }
            set { m_start_date = value; }
        }
        public string expire_date
        {
            get { return m_expire_date; }
            set { m_expire_date = value; }
        }
        public string signature
        {
            get { return m_signature; }
            set { m_signature = value; }
        }
        public string STATUS
        {
            get { return m_STATUS; }
            set { m_STATUS = value; }
        }
        public string OffLineKey
        {
            get { return m_OffLineKey; }
            set { m_OffLineKey = value; }
        }
    }
}
