/*
 * Defines the plain data shapes the program passes around: folder entries tied to Aspose PST
 * folder info and WinForms tree nodes, folder and file records for entries inside an archive, and
 * typed records for appointments, tasks, notes, contacts and emails. Nearly every value is kept as
 * a string, so dates, flags and numbers arrive unparsed and callers must convert them. Reference
 * members default to null rather than to empty collections, so code reading them has to guard
 * against null. OLMMessageInfo groups one message's email data with lists of the other record
 * kinds under a type string.
 */
namespace lanroLor
{
    using Aspose.Email.Storage.Pst;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Links one PST folder's Aspose FolderInfo to the tree node that shows it and to the headers
    /// listed for it; type is a free-form string with no set of values enforced here.
    /// </summary>
    public class clsFolderList
    {
        public FolderInfo folderInfo { get; set; } = null;
        public string type { get; set; }
        public TreeNode TreeNode { get; set; } = null;
        /// <summary>
        /// Starts null, not empty, so adding headers requires creating the list first.
        /// </summary>
        public List<clsMessageHeader> MessageHeaderList { get; set; } = null;
    }

    // olm parser

    public class OLMFolderInfo
    {
        /// <summary>
        /// FolderPath and FolderTreePath are separate strings, so a folder's location in the
        /// archive and its place in the displayed tree are stored independently and nothing here
        /// keeps them in step.
        /// </summary>
        public string FolderPath { get; set; } = null;
        public SevenZip.ArchiveFileInfo entry { get; set; }
        public string FolderTreePath { get; set; } = null;
        public TreeNode TreeNode { get; set; } = null;
        /// <summary>
        /// Both file lists hold names as strings and start null; isAttachmentFolder is a separate
        /// flag, so nothing here ties which list is filled to the value of that flag.
        /// </summary>
        public List<string> message_fileList { get; set; } = null;
        public List<string> attachment_fileList { get; set; } = null;
        public bool isAttachmentFolder { get; set; } = false;
    }

    /// <summary>
    /// Pairs an archive entry with a single message file string; nothing here checks that the two
    /// refer to the same item.
    /// </summary>
    public class OLMFolderFiles
    {
        public SevenZip.ArchiveFileInfo entry { get; set; }
        public string message_file { get; set; } = null;
    }

    /// <summary>
    /// Records one file found in the archive with its containing folder, full path and bare name
    /// stored as three separate strings, none derived from the others in this class.
    /// </summary>
    public class OLMFileInfo
    {
        public string FolderPath { get; set; } = null;
        public string FullFilePath { get; set; } = null;
        public string FileName { get; set; } = null;
        public SevenZip.ArchiveFileInfo entry { get; set; }
    }

    /// <summary>
    /// Holds one calendar event's fields under OPF-prefixed names; every field but the attendee
    /// list is a string, including times, flags and reminder values, so any comparison or
    /// arithmetic needs parsing first.
    /// </summary>
    public class AppointmentInfoData
    {
        public string InvitationsHaveBeenSent { get; set; } = null;
        public string OPFCalendarEventAllowNewTimeProposal { get; set; } = null;
        public string OPFCalendarEventCopyDismissTime { get; set; } = null;
        public string OPFCalendarEventCopyEndTime { get; set; } = null;
        public string OPFCalendarEventCopyEndTimeZone { get; set; } = null;
        public string OPFCalendarEventCopyFreeBusyStatus { get; set; } = null;
        public string OPFCalendarEventCopyModDate { get; set; } = null;
        public string OPFCalendarEventCopyReminderDelta { get; set; } = null;
        public string OPFCalendarEventCopyStartTime { get; set; } = null;
        public string OPFCalendarEventCopyReminderTime { get; set; } = null;
        public string OPFCalendarEventCopySummary { get; set; } = null;
        public string OPFCalendarEventCopyTravelTime { get; set; } = null;
        public string OPFCalendarEventCopyUUID { get; set; } = null;
        public string OPFCalendarEventGetAcceptStatus { get; set; } = null;
        public string OPFCalendarEventGetEndTimeZoneSetToDefault { get; set; } = null;
        public string OPFCalendarEventGetHasReminder { get; set; } = null;
        /// <summary>
        /// The attendee list is the only collection in this record; the organizer, by contrast, is
        /// a single string with no name or address split.
        /// </summary>
        public List<OLMEmailAddress> OPFCalendarEventCopyAttendeeList { get; set; } = null;
        public string OPFCalendarEventCopyOrganizer { get; set; } = null;
        /// <summary>
        /// Time-zone data is spread across start and end zone strings, set-to-default markers for
        /// each side and raw ICS text for the start, all stored independently.
        /// </summary>
        public string OPFCalendarEventGetStartTimeZoneICSData { get; set; } = null;
        public string OPFCalendarEventGetIsAllDayEvent { get; set; } = null;
        public string OPFCalendarEventGetIsPrivate { get; set; } = null;
        public string OPFCalendarEventGetStartTimeZoneSetToDefault { get; set; } = null;
        public string OPFCalendarEventIsRecurring { get; set; } = null;
        public string OPFCalendarEventSetIsOwner { get; set; } = null;
        public string OPFCalendarEventCopyLocation { get; set; } = null;
        public string OPFCalendarEventCopyStartTimeZone { get; set; } = null;
        public string OPFCalendarEventCopyOriginalReminderTime { get; set; } = null;
        public string OPFCalendarEventCopyRecurrence { get; set; } = null;
        /// <summary>
        /// Description and DescriptionPlain are two separate strings, so a caller that changes one
        /// must update the other itself.
        /// </summary>
        public string OPFCalendarEventCopyDescription { get; set; } = null;
        public string OPFCalendarEventCopyDescriptionPlain { get; set; } = null;
    }

    /// <summary>
    /// Holds one task's fields as strings; priority and the due, completed and reminder times are
    /// not parsed, and a null means nothing was assigned rather than a default value.
    /// </summary>
    public class TaskInfoData
    {
        public string OPFTaskCopyReminderTime { get; set; } = null;
        public string OPFTaskCopyCompletedDateTime { get; set; } = null;
        public string OPFTaskCopyModDate { get; set; } = null;
        public string OPFTaskCopyName { get; set; } = null;
        public string OPFTaskCopyNote { get; set; } = null;
        public string OPFTaskCopyNotePlain { get; set; } = null;
        public string OPFTaskGetPriority { get; set; } = null;
        public string OPFTaskCopyDueDateTime { get; set; } = null;
    }

    /// <summary>
    /// Holds one note's title, text, creation date and modification date, all as strings defaulting
    /// to null.
    /// </summary>
    public class NoteInfoData
    {
        public string OPFNoteCopyCreationDate { get; set; } = null;
        public string OPFNoteCopyModDate { get; set; } = null;
        public string OPFNoteCopyText { get; set; } = null;
        public string OPFNoteCopyTitle { get; set; } = null;
    }

    /// <summary>
    /// Holds one contact's fields; the six address members are lists of OLMEmailAddress, so a
    /// contact can carry several email and IM addresses, while every other field is a single
    /// string.
    /// </summary>
    public class ContactInfoData
    {
        public List<OLMEmailAddress> OPFContactCopyDefaultEmailAddress { get; set; } = null;
        public List<OLMEmailAddress> OPFContactCopyDefaultIMAddress { get; set; } = null;
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList { get; set; } = null;
        /// <summary>
        /// EmailAddressList1 and EmailAddressList2 are distinct from EmailAddressList and from the
        /// default address list; nothing here merges them, so a reader wanting every address has to
        /// combine all four.
        /// </summary>
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList1 { get; set; } = null;
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList2 { get; set; } = null;
        public List<OLMEmailAddress> OPFContactCopyIMAddressList { get; set; } = null;
        /// <summary>
        /// Due and start dates sit on the contact beside birthday and anniversary, all stored as
        /// unparsed strings.
        /// </summary>
        public string OPFContactCopyDueDateTime { get; set; } = null;
        public string OPFContactCopyStartDateTime { get; set; } = null;
        public string OPFContactCopyAnniversary { get; set; } = null;
        public string OPFContactCopyAssistantPhone { get; set; } = null;
        public string OPFContactCopyAstrologySign { get; set; } = null;
        public string OPFContactCopyBloodType { get; set; } = null;
        public string OPFContactCopyBusinessFax { get; set; } = null;
        public string OPFContactCopyBusinessHomePage { get; set; } = null;
        public string OPFContactCopyBusinessPhone2 { get; set; } = null;
        public string OPFContactCanDelete { get; set; } = null;
        public string OPFContactCanEdit { get; set; } = null;
        public string OPFContactCopyAge { get; set; } = null;
        public string OPFContactCopyBirthday { get; set; } = null;
        public string OPFContactCopyBusinessCity { get; set; } = null;
        public string OPFContactCopyBusinessCompany { get; set; } = null;
        public string OPFContactCopyBusinessPhone { get; set; } = null;
        public string OPFContactCopyCellPhone { get; set; } = null;
        public string OPFContactCopyBusinessCountry { get; set; } = null;
        public string OPFContactCopyBusinessDepartment { get; set; } = null;
        public string OPFContactCopyBusinessOffice { get; set; } = null;
        public string OPFContactCopyBusinessState { get; set; } = null;
        public string OPFContactCopyBusinessStreetAddress { get; set; } = null;
        public string OPFContactCopyBusinessTitle { get; set; } = null;
        public string OPFContactCopyBusinessZip { get; set; } = null;
        public string OPFContactCopyContactImage { get; set; } = null;
        public string OPFContactCopyDisplayName { get; set; } = null;
        public string OPFContactCopyFirstName { get; set; } = null;
        public string OPFContactCopyLastName { get; set; } = null;
        public string OPFContactCopyModDate { get; set; } = null;
        public string OPFContactCopyNotes { get; set; } = null;
        public string OPFContactCopyNotesPlain { get; set; } = null;
        public string OPFContactGetFlagStatus { get; set; } = null;
        public string OPFContactIsJapaneseContact { get; set; } = null;
        public string OPFContactType { get; set; } = null;
        public string OPFContactCopyHomeCity { get; set; } = null;
        public string OPFContactCopyHomeCountry { get; set; } = null;
        public string OPFContactCopyHomeState { get; set; } = null;
        public string OPFContactCopyHomeStreetAddress { get; set; } = null;
        public string OPFContactCopyHomeZip { get; set; } = null;
        public string OPFContactCopyChildren { get; set; } = null;
        /// <summary>
        /// Custom data appears under two naming patterns, Custom1Data through Custom5Data and
        /// CustomData5 through CustomData8, as separate properties; Custom5Data and CustomData5 are
        /// different members.
        /// </summary>
        public string OPFContactCopyCustom1Data { get; set; } = null;
        public string OPFContactCopyCustom2Data { get; set; } = null;
        public string OPFContactCopyCustom3Data { get; set; } = null;
        public string OPFContactCopyCustom4Data { get; set; } = null;
        public string OPFContactCopyCustom5Data { get; set; } = null;
        public string OPFContactCopyCustomDate1 { get; set; } = null;
        public string OPFContactCopyCustomDate2 { get; set; } = null;
        public string OPFContactCopyCustomDate3 { get; set; } = null;
        public string OPFContactCopyCustomPhone1 { get; set; } = null;
        public string OPFContactCopyCustomPhone2 { get; set; } = null;
        public string OPFContactCopyCustomPhone3 { get; set; } = null;
        public string OPFContactCopyCustomPhone4 { get; set; } = null;
        public string OPFContactCopyFuriganaChildrensNames { get; set; } = null;
        public string OPFContactCopyHomeFax { get; set; } = null;
        public string OPFContactCopyHomePhone { get; set; } = null;
        public string OPFContactCopyHomePhone2 { get; set; } = null;
        public string OPFContactCopyHomeWebPage { get; set; } = null;
        public string OPFContactCopyInterests { get; set; } = null;
        public string OPFContactCopyMiddleName { get; set; } = null;
        public string OPFContactCopyNickName { get; set; } = null;
        public string OPFContactCopyOtherCity { get; set; } = null;
        public string OPFContactCopyOtherCountry { get; set; } = null;
        public string OPFContactCopyOtherFax { get; set; } = null;
        public string OPFContactCopyOtherPhone { get; set; } = null;
        public string OPFContactCopyOtherState { get; set; } = null;
        public string OPFContactCopyOtherStreetAddress { get; set; } = null;
        public string OPFContactCopyOtherZip { get; set; } = null;
        public string OPFContactCopyPager { get; set; } = null;
        public string OPFContactCopyRadioPhone { get; set; } = null;
        public string OPFContactCopySetNameSuffix { get; set; } = null;
        public string OPFContactCopySpousesName { get; set; } = null;
        public string OPFContactCopyTitle { get; set; } = null;
        public string OPFContactCustomData5 { get; set; } = null;
        public string OPFContactCustomData6 { get; set; } = null;
        public string OPFContactCustomData7 { get; set; } = null;
        public string OPFContactCustomData8 { get; set; } = null;
        /// <summary>
        /// MainPhone is separate from the business, home, other and custom phones; no field here is
        /// derived from another.
        /// </summary>
        public string OPFContactMainPhone { get; set; } = null;
    }

    /// <summary>
    /// Holds one email's parsed data: attachments, address lists for each role, and body, date and
    /// flag values as strings.
    /// </summary>
    public class EmailInfoData
    {
        public List<Attachments> EmailAttachments { get; set; } = null;
        public List<OLMEmailAddress> FromEmailAddress { get; set; } = null;
        public List<OLMEmailAddress> ToEmailAddress { get; set; } = null;
        public List<OLMEmailAddress> CcEmailAddress { get; set; } = null;
        public List<OLMEmailAddress> BCCEmailAddress { get; set; } = null;
        public List<OLMEmailAddress> ReplyToAddresses { get; set; } = null;
        public List<OLMEmailAddress> SenderAddress { get; set; } = null;
        /// <summary>
        /// ReplyTo is a plain string kept beside the ReplyToAddresses list, so the two can
        /// disagree; neither is derived from the other here.
        /// </summary>
        public string ReplyTo { get; set; } = null;
        /// <summary>
        /// TextBody and HTMLBody are separate, and HasHTML and HasRichText are strings rather than
        /// booleans, so a check on them must compare text.
        /// </summary>
        public string TextBody { get; set; } = null;
        public string FlagStatus { get; set; } = null;
        public string HTMLBody { get; set; } = null;
        public string ModDate { get; set; } = null;
        public string ReceivedTime { get; set; } = null;
        public string SentTime { get; set; } = null;
        public string CompletedDateTime { get; set; } = null;
        public string DueDateTime { get; set; } = null;
        public string StartDateTime { get; set; } = null;
        public string ReminderDateTime { get; set; } = null;
        public string ReceivedRepresentingName { get; set; } = null;
        public string Subject { get; set; } = null;
        public string Topic { get; set; } = null;
        public string HasHTML { get; set; } = null;
        public string CalendarAcceptStatus { get; set; } = null;
        public string HasRichText { get; set; } = null;
        /// <summary>
        /// IsRead is a string here, unlike the Boolean isRead on clsMessageHeader, so copying it
        /// across needs a conversion.
        /// </summary>
        public string IsRead { get; set; } = null;
        public string Encoding { get; set; } = null;
        public string Priority { get; set; } = null;
        public string WasSent { get; set; } = null;
        public string IsCalendarMessage { get; set; } = null;
        public string IsMeeting { get; set; } = null;
        public string IsOutgoing { get; set; } = null;
        public string IsOutgoingMeetingResponse { get; set; } = null;
    }

    /// <summary>
    /// Groups one parsed message: messagetype is a free string naming its kind, MessageInfo holds
    /// email data, and the four lists hold contacts, appointments, tasks and notes; all start null,
    /// so readers must check each member before use.
    /// </summary>
    public class OLMMessageInfo
    {
        public string messagetype { get; set; } = null;
        public EmailInfoData MessageInfo { get; set; } = null;
        public List<ContactInfoData> ContactInfo { get; set; } = null;
        public List<AppointmentInfoData> appointmentList { get; set; } = null;
        public List<TaskInfoData> taskList { get; set; } = null;
        public List<NoteInfoData> noteList { get; set; } = null;
    }

    /// <summary>
    /// A name and value pair of strings, used by Attachments to hold an attachment's attributes as
    /// a list rather than as typed fields.
    /// </summary>
    public class NodeAttibute
    {
        public string Name { get; set; } = null;
        public string Value { get; set; } = null;
    }

    /// <summary>
    /// One address entry with display name, type and address as strings; type is free text with no
    /// fixed set of values here.
    /// </summary>
    public class OLMEmailAddress
    {
        public string Name { get; set; } = null;
        public string type { get; set; } = null;
        public string Address { get; set; } = null;
    }

    public class Attachments
    {
        /// <summary>
        /// Holds the raw name and value pairs, while FullPath and attachmentName are stored
        /// separately beside them.
        /// </summary>
        public List<NodeAttibute> Attachment { get; set; } = null;
        public string FullPath { get; set; } = null;
        public string attachmentName { get; set; } = null;
    }

    /// <summary>
    /// Lists the login mechanisms Plain, APOP, LOGIN, CRAM-MD5 and DIGEST-MD5 with implicit values
    /// 0 through 4, so Plain is what an unset AuthType field holds.
    /// </summary>
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5
    } ;

    /// <summary>
    /// Attachment and Inline take 0 and 1 while NotSpecified and Unknown take 30 and 40; since
    /// Attachment is 0, a default-initialized value reads as Attachment, not NotSpecified.
    /// </summary>
    public enum ContentDisposition_enum
    {
        Attachment = 0,

        Inline = 1,

        NotSpecified = 30,

        Unknown = 40
    }
}
