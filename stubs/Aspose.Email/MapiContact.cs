// Stand-in for Aspose.Email's MAPI contact (paid licence, not used here), with the groups of
// properties that CreateMapiContact sets. The groups are made with the contact and are never null.
namespace Aspose.Email.Mapi
{
    using System;

    /// <summary>
    /// A contact; its notes are the Body.
    /// </summary>
    public class MapiContact : MapiMessageItemBase
    {
        public ContactNames NameInfo { get; } = new ContactNames();
        public ContactElectronicAddresses ElectronicAddresses { get; } = new ContactElectronicAddresses();
        public ContactTelephones Telephones { get; } = new ContactTelephones();
        public ContactPhysicalAddresses PhysicalAddresses { get; } = new ContactPhysicalAddresses();
        public ContactProfessionalInfo ProfessionalInfo { get; } = new ContactProfessionalInfo();
        public ContactPersonalInfo PersonalInfo { get; } = new ContactPersonalInfo();
        public ContactEvents Events { get; } = new ContactEvents();
    }

    public class ContactNames
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Nickname { get; set; }
        public string Generation { get; set; }
    }

    /// <summary>
    /// The contact's mail addresses and fax numbers.
    /// </summary>
    public class ContactElectronicAddresses
    {
        public ContactElectronicAddress DefaultEmailAddress { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email1 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email2 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email3 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress BusinessFax { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress HomeFax { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress PrimaryFax { get; } = new ContactElectronicAddress();
    }

    /// <summary>
    /// A mail address with its display name, or a fax number.
    /// </summary>
    public class ContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class ContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
    }

    public class ContactPhysicalAddresses
    {
        public ContactPhysicalAddress WorkAddress { get; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress HomeAddress { get; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress OtherAddress { get; } = new ContactPhysicalAddress();
    }

    public class ContactPhysicalAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class ContactProfessionalInfo
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string OfficeLocation { get; set; }
        public string Title { get; set; }
    }

    public class ContactPersonalInfo
    {
        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string SpouseName { get; set; }
        public string[] Children { get; set; }
    }

    public class ContactEvents
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }
}
