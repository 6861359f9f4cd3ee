// Stand-in for Aspose.Email: the groups of contact properties the program fills.
using System;

namespace Aspose.Email.Mapi
{
    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
        public string FileUnder { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public MapiContactProfessionalPropertySet()
        {
        }

        public MapiContactProfessionalPropertySet(string companyName, string title)
        {
            CompanyName = companyName;
            Title = title;
        }

        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string Profession { get; set; }
        public string DepartmentName { get; set; }
        public string OfficeLocation { get; set; }
        public string Assistant { get; set; }
        public string ManagerName { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string SpouseName { get; set; }
        public string[] Children { get; set; }
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }
}
