// Stand-in for the EWS Managed API items. Saving an item into the stand-in mailbox writes, in the
// folder's directory, a plain file of the properties the program set ("Name: value" lines), the
// mail's MIME content as an .eml, and each attachment beside them as "<item>.<file name>".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType
    {
        Integer
    }

    public enum FileAsMapping
    {
        SurnameCommaGivenName
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly int Tag;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
        }
    }

    public class MimeContent
    {
        internal readonly byte[] Content;

        public MimeContent(string characterSet, byte[] content)
        {
            Content = content;
        }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }

        public override string ToString()
        {
            return string.Join(", ", new[] { Street, City, State, PostalCode, CountryOrRegion });
        }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public override string ToString()
        {
            return Name + " <" + Address + ">";
        }
    }

    public class AttachmentCollection
    {
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

        public void AddFileAttachment(string name, byte[] content)
        {
            Files.Add(new KeyValuePair<string, byte[]>(name, content));
        }
    }

    public abstract class Item
    {
        private readonly ExchangeService service;
        private readonly string kind;
        private readonly SortedDictionary<int, object> extendedProperties = new SortedDictionary<int, object>();

        protected Item(ExchangeService service, string kind)
        {
            this.service = service;
            this.kind = kind;
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            extendedProperties[definition.Tag] = value;
        }

        public void Save(FolderId parentFolderId)
        {
            service.MailboxPath();
            int number = 1;
            while (Directory.GetFiles(parentFolderId.Path, kind + number + ".*").Length > 0)
            {
                number++;
            }
            string path = Path.Combine(parentFolderId.Path, kind + number);
            StringBuilder text = new StringBuilder();
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                object value = property.GetValue(this, null);
                if (value is IDictionary)
                {
                    foreach (DictionaryEntry entry in (IDictionary)value)
                    {
                        AppendProperty(text, property.Name + "[" + entry.Key + "]", entry.Value);
                    }
                }
                else if (!(value is AttachmentCollection) && !(value is MimeContent))
                {
                    AppendProperty(text, property.Name, value);
                }
            }
            foreach (KeyValuePair<int, object> property in extendedProperties)
            {
                AppendProperty(text, "ExtendedProperty[0x" + property.Key.ToString("X4") + "]", property.Value);
            }
            File.WriteAllText(path + ".txt", text.ToString(), Encoding.UTF8);
            foreach (KeyValuePair<string, byte[]> file in Attachments.Files)
            {
                File.WriteAllBytes(path + "." + Path.GetFileName(file.Key), file.Value);
            }
            SaveContent(path);
        }

        /// <summary>Writes what the item carries besides its properties.</summary>
        protected virtual void SaveContent(string path)
        {
        }

        private static void AppendProperty(StringBuilder text, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            string line = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss") : value.ToString();
            text.Append(name + ": " + line.Replace("\r", "").Replace("\n", "\\n") + "\n");
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service, "mail")
        {
        }

        public MimeContent MimeContent { get; set; }

        protected override void SaveContent(string path)
        {
            File.WriteAllBytes(path + ".eml", MimeContent.Content);
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service, "contact")
        {
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping? FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service, "appointment")
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service, "task")
        {
        }

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
    }
}
