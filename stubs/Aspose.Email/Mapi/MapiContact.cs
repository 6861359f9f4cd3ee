// Stand-in for Aspose.Email: a contact item, saved as vCard text or as an Outlook .msg (MsgKit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Email.Mapi
{
    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactEventPropertySet Events { get; set; } = new MapiContactEventPropertySet();

        /// <summary>A contact's subject is its display name.</summary>
        public override string Subject
        {
            get { return NameInfo.DisplayName ?? ""; }
        }

        public void Save(string path, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.Msg)
            {
                using (FileStream stream = File.Create(path))
                {
                    SaveMsg(stream);
                }
                return;
            }
            File.WriteAllText(path, ToVCard(), new UTF8Encoding(false));
        }

        private string ToVCard()
        {
            StringBuilder card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            AppendLine(card, "FN", Escape(Subject));
            AppendLine(card, "N", Escape(NameInfo.Surname) + ";" + Escape(NameInfo.GivenName) + ";" + Escape(NameInfo.MiddleName) + ";;");
            AppendLine(card, "NICKNAME", Escape(NameInfo.Nickname));
            AppendLine(card, "ORG", Escape(ProfessionalInfo.CompanyName) + (string.IsNullOrEmpty(ProfessionalInfo.DepartmentName) ? "" : ";" + Escape(ProfessionalInfo.DepartmentName)));
            AppendLine(card, "TITLE", Escape(ProfessionalInfo.Title));
            AppendLine(card, "ROLE", Escape(ProfessionalInfo.Profession));
            AppendLine(card, "EMAIL;TYPE=INTERNET", Escape(ElectronicAddresses.Email1.EmailAddress));
            AppendLine(card, "EMAIL;TYPE=INTERNET", Escape(ElectronicAddresses.Email2.EmailAddress));
            AppendLine(card, "EMAIL;TYPE=INTERNET", Escape(ElectronicAddresses.Email3.EmailAddress));
            AppendLine(card, "TEL;TYPE=WORK,VOICE", Escape(Telephones.BusinessTelephoneNumber));
            AppendLine(card, "TEL;TYPE=HOME,VOICE", Escape(Telephones.HomeTelephoneNumber));
            AppendLine(card, "TEL;TYPE=CELL", Escape(Telephones.MobileTelephoneNumber));
            AppendLine(card, "TEL;TYPE=PAGER", Escape(Telephones.PagerTelephoneNumber));
            AppendLine(card, "TEL;TYPE=PREF", Escape(Telephones.PrimaryTelephoneNumber));
            AppendLine(card, "TEL;TYPE=WORK,FAX", Escape(ElectronicAddresses.BusinessFax.FaxNumber));
            AppendLine(card, "TEL;TYPE=HOME,FAX", Escape(ElectronicAddresses.HomeFax.FaxNumber));
            AppendAddress(card, "WORK", PhysicalAddresses.WorkAddress);
            AppendAddress(card, "HOME", PhysicalAddresses.HomeAddress);
            AppendAddress(card, "OTHER", PhysicalAddresses.OtherAddress);
            AppendLine(card, "URL", Escape(PersonalInfo.BusinessHomePage ?? PersonalInfo.PersonalHomePage));
            if (Events.Birthday != DateTime.MinValue)
            {
                AppendLine(card, "BDAY", Events.Birthday.ToString("yyyy-MM-dd"));
            }
            AppendLine(card, "NOTE", Escape(Body));
            return card.Append("END:VCARD\r\n").ToString();
        }

        private static void AppendAddress(StringBuilder card, string type, MapiContactPhysicalAddress address)
        {
            string street = address.Street ?? address.Address;
            string value = ";;" + Escape(street) + ";" + Escape(address.City) + ";" + Escape(address.StateOrProvince) + ";" + Escape(address.PostalCode) + ";" + Escape(address.Country);
            if (value.Trim(';') != "")
            {
                card.Append("ADR;TYPE=" + type + ":" + value + "\r\n");
            }
        }

        private static void AppendLine(StringBuilder card, string name, string value)
        {
            if (!string.IsNullOrEmpty(value) && value.Trim(';') != "")
            {
                card.Append(name + ":" + value + "\r\n");
            }
        }

        internal static string Escape(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        internal override void SaveMsg(Stream stream)
        {
            using (MsgKit.Contact item = new MsgKit.Contact(NoSender(), Subject))
            {
                item.GivenName = NameInfo.GivenName;
                item.MiddleName = NameInfo.MiddleName;
                item.SurName = NameInfo.Surname;
                item.Initials = NameInfo.Initials;
                item.NickName = NameInfo.Nickname;
                item.FileUnder = NameInfo.FileUnder;
                item.Title = ProfessionalInfo.Title;
                item.Profession = ProfessionalInfo.Profession;
                item.DepartmentName = ProfessionalInfo.DepartmentName;
                item.OfficeLocation = ProfessionalInfo.OfficeLocation;
                item.ManagerName = ProfessionalInfo.ManagerName;
                item.SpouseName = PersonalInfo.SpouseName;
                item.PersonalHomePage = PersonalInfo.PersonalHomePage;
                item.MobileTelephoneNumber = Telephones.MobileTelephoneNumber;
                item.PrimaryTelephoneNumber = Telephones.PrimaryTelephoneNumber;
                item.PagerTelephoneNumber = Telephones.PagerTelephoneNumber;
                if (!string.IsNullOrEmpty(ElectronicAddresses.Email1.EmailAddress))
                {
                    item.Email1 = new MsgKit.Address(ElectronicAddresses.Email1.EmailAddress, ElectronicAddresses.Email1.DisplayName ?? "");
                }
                if (Events.Birthday != DateTime.MinValue)
                {
                    item.BirthDay = Events.Birthday;
                }
                FillMsg(item);
                item.Save(stream);
            }
        }
    }
}
