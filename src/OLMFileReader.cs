/*
 * Reads item XML files from an archive opened through SevenZipExtractor and turns them into
 * Aspose.Email MAPI objects: emails, contacts, appointments, tasks and notes. Each item file is
 * first rewritten in place by RemoveUnSignedChar so that XmlReader accepts it, and ParseOLMFile
 * then sends each child element to the matching Parse method. The Parse methods store the element
 * text still encoded, except that date fields are reformatted as DateTime.ToString text through
 * convertStringToDateTime. The CreateMapi methods decode those strings with ReverseUnSignedChar,
 * parse the dates again and set the matching MAPI properties, swallowing most failures and
 * returning a partly filled object. Attachments are found either by extracting matching archive
 * entries into tempPath or, in fast mode, by file name in the selected folder's attachment list,
 * so tempPath and the archive properties must be set before the extract and create methods run.
 */
using Aspose.Email.Mapi;
using SevenZip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Globalization;
using Aspose.Email.Calendar;
using System.Security.Policy;

namespace lanroLor
{
    /// <summary>
    /// Instances hold the state that the extract and create methods share: the temporary folder,
    /// the open archive, its entry list, the fast-mode switch and the selected folder. Nothing here
    /// sets them, so the caller fills the properties before calling any method that writes files or
    /// resolves attachments.
    /// </summary>
    class OLMFileReader
    {
        /// <summary>
        /// Folder under which attachments, the MessagePrivew item copies and the empemail.eml seed
        /// file are written. PathCombine refuses any appended name that would resolve outside it,
        /// and the methods that write here create it when it is missing.
        /// </summary>
        public string tempPath
        { get; set; }

        /// <summary>
        /// Both fields are static, so every instance shares the same dti object;
        /// convertStringToDateTime writes dateFormat into its LongTimePattern on each call.
        /// </summary>
        static string dateFormat = "yyyy-MM-dd HH:mm:ss";
        static DateTimeFormatInfo dti = new DateTimeFormatInfo();

        /// <summary>
        /// Archive that WriteOLMAttachment extracts entries from when szFastConversion is false; it
        /// must be set before attachments are resolved in that mode.
        /// </summary>
        public SevenZipExtractor zipfile
        { get; set; }

        public List<OLMFolderInfo> olmfolderInfo
        { get; set; }

        /// <summary>
        /// Entries of the archive. In the default mode WriteOLMAttachment compares each
        /// FullFilePath with an attachment URL and extracts the matching entry by its FileName;
        /// CreateMapiMessage and both ExtractOLMMessageNew overloads pass this list in.
        /// </summary>
        public List<OLMFileInfo> olmfileInfo
        { get; set; }

        /// <summary>
        /// Folder whose attachment_fileList supplies ready file paths when szFastConversion is
        /// true; when the folder or its list is null, no attachment is found in that mode.
        /// </summary>
        public OLMFolderInfo _olm_Current_selected_Folder
        { get; set; }

        /// <summary>
        /// Selects how WriteOLMAttachment locates files: false finds and extracts the matching
        /// archive entry, true matches by last path segment in the selected folder's list without
        /// extracting anything.
        /// </summary>
        public bool szFastConversion
        { get; set; }

        /// <summary>
        /// Builds a MapiNote from a parsed note: the title becomes the subject and the text the
        /// body, each decoded by ReverseUnSignedChar. An exception keeps any property set before it
        /// and still returns the note.
        /// </summary>
        public MapiNote CreateMapiNote(NoteInfoData noteInfoData)
        {
            MapiNote note = new MapiNote();

            // With a null input nothing is set, so the caller gets an empty note instead of an
            // exception.
            if(noteInfoData != null)
            {
                try
                {
                   
                    // A null or empty title leaves the subject unset; ReverseUnSignedChar restores
                    // the ampersands, markers and entities that the reader replaced before
                    // parsing.
                    if (!string.IsNullOrEmpty(noteInfoData.OPFNoteCopyTitle))
                    {
                        note.Subject = ReverseUnSignedChar(noteInfoData.OPFNoteCopyTitle);
                    }

                    if (!string.IsNullOrEmpty(noteInfoData.OPFNoteCopyText))
                    {
                        note.Body = ReverseUnSignedChar(noteInfoData.OPFNoteCopyText);
                    }

                }
                catch { }
                
            }

            return note;
        }

        /// <summary>
        /// Fields are applied in order, and a later field replaces an earlier one on the same
        /// property. The note is the body, and the plain note, applied after it, replaces it.
        /// A date that cannot be parsed ends the method through the outer catch.
        /// </summary>
        public MapiTask CreateMapiTask(TaskInfoData taskInfoData)
        {
            // A null input returns a task with no properties set, the same as a task whose every
            // field was empty.
            MapiTask mapiTask = new MapiTask();

            if (taskInfoData != null)
            {
                try
                {
                    // The reminder time also serves as the start date. The string was produced by
                    // DateTime.ToString in ParseTaskData and is parsed back here under the current
                    // culture, so parsing and formatting have to run under the same culture for
                    // the value to round-trip.
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyReminderTime))
                    {
                        mapiTask.ReminderTime = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                        mapiTask.StartDate = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                    }

                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyName))
                    {
                        mapiTask.Subject = ReverseUnSignedChar(taskInfoData.OPFTaskCopyName);
                    }

                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyNote))
                    {
                        mapiTask.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNote);
                    }

                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyNotePlain))
                    {
                        mapiTask.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNotePlain);
                    }

                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyDueDateTime))
                    {
                        mapiTask.DueDate = convertStringToDateTime(taskInfoData.OPFTaskCopyDueDateTime);
                    }

                }
                catch { }
                
            }

            return mapiTask;
        }

        /// <summary>
        /// Builds a MapiCalendar from parsed appointment fields. When start time zone ICS data is
        /// present, it first tries to load that text as a full appointment and uses the converted
        /// item as the base; otherwise, or if that fails, it starts from an empty calendar. The
        /// other fields are then laid over it in a fixed order inside one outer try, so a failure
        /// in a step without its own try, such as an unparsable end date or a non-numeric reminder
        /// delta, leaves every later field unset.
        /// </summary>
        public MapiCalendar CreateMapiAppointment(AppointmentInfoData appointmentInfoData)
        {

            MapiCalendar mapiCalendar = new MapiCalendar();

            if (appointmentInfoData != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData))
                    {

                       
                        try
                        {
                            // The ICS text is encoded as UTF-8 into a memory stream, turned into a
                            // request view on a blank MailMessage, and converted to a MAPI item;
                            // the cast expects that item to be a calendar. A failure at any step
                            // is caught and the empty calendar made above stays in use.
                            Appointment appointment = Appointment.Load(new MemoryStream(Encoding.UTF8.GetBytes(appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData)));
                            Aspose.Email.MailMessage m = new Aspose.Email.MailMessage();
                            m.AddAlternateView(appointment.RequestApointment());
                                mapiCalendar=(MapiCalendar) MapiMessage.FromMailMessage(m).ToMapiMessageItem();
                        
                        }
                        catch
                        {
       
                        }
                    }

                    // A non-null list replaces any attendees taken from the ICS conversion, and
                    // each entry is added as a To recipient with the address and name
                    // ExtactEmailAddresses already decoded. A list that is present but empty still
                    // replaces them with an empty set.
                    if (appointmentInfoData.OPFCalendarEventCopyAttendeeList!=null)
                    {
                        try
                        {
                           
                            // If Add throws for one entry, the catch skips the rest of the list
                            // and the assignment below, so Attendees keeps whatever value it had
                            // before.
                            MapiCalendarAttendees attendees= new MapiCalendarAttendees();

                            foreach (var attendee in appointmentInfoData.OPFCalendarEventCopyAttendeeList)
                            {
                                attendees.AppointmentRecipients.Add(attendee.Address, attendee.Name, MapiRecipientType.MAPI_TO);
                            }
                            mapiCalendar.Attendees = attendees;

                        }
                        catch { }

                    }

                    // The organizer text is used both as address and as display name and is added
                    // as an originator recipient; it is not passed through ReverseUnSignedChar.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyOrganizer))
                    {
                        try
                        {
                            mapiCalendar.Recipients.Add(appointmentInfoData.OPFCalendarEventCopyOrganizer, appointmentInfoData.OPFCalendarEventCopyOrganizer, MapiRecipientType.MAPI_ORIG);
                            
                        }
                        catch { }
                    }

                    // The description is set as HTML. The plain description below is only used
                    // when BodyHtml is still null, so when the HTML body was set the plain text is
                    // ignored.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyDescription))
                    {
                        try
                        {
                            mapiCalendar.SetBodyContent(ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyDescription), BodyContentType.Html);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyDescriptionPlain))
                    {
                        try
                        {
                            if (mapiCalendar.BodyHtml == null)
                            {
                                mapiCalendar.Body = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyDescriptionPlain);
                            }
                        }
                        catch { }
                    }

                    // End and start dates were stored by ParseAppointmentData as DateTime.ToString
                    // text and are parsed back here under the current culture. These steps have no
                    // try of their own, so a failure skips every assignment after it.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTime))
                    {
                        mapiCalendar.EndDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyEndTime);
                    }

                    // int.Parse accepts only integer text, such as "15"; anything else throws to
                    // the outer catch and skips the start date, reminder time, subject, reminder
                    // flag and location that come after this step.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderDelta))
                    {
                        mapiCalendar.ReminderDelta = int.Parse(ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderDelta));
                    }

                    // The start date is set after the end date and the reminder delta, so
                    // reordering these steps changes which fields survive when one of them fails.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTime))
                    {
                        mapiCalendar.StartDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyStartTime);
                    }

                    // The reminder time goes into ReminderFileParameter as decoded text, not as a
                    // parsed date.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderTime))
                    {
                        mapiCalendar.ReminderFileParameter = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderTime);
                    }

                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopySummary))
                    {                
                        mapiCalendar.Subject = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopySummary);
                    }

                    // Only a decoded value of exactly "1" turns the reminder on; any other
                    // non-empty value, such as "0" or "true", turns it off, and a missing value
                    // leaves the calendar's existing setting as it was.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetHasReminder))
                    {
                        if (ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventGetHasReminder) == "1")
                        {
                            mapiCalendar.ReminderSet = true;
                        }
                        else
                        {
                            mapiCalendar.ReminderSet = false;
                        }
                    }

                    // Location is the last step, so any earlier unguarded failure loses it too.
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyLocation))
                    {
                        mapiCalendar.Location = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyLocation);
                    }

                }
                catch { }
                

            }

            return mapiCalendar;
        }

        /// <summary>
        /// Builds a MapiContact by copying each parsed field into its MAPI property, every step in
        /// its own try so one bad value loses only that field. Text passes through
        /// ReverseUnSignedChar and dates through convertStringToDateTime. Where two source fields
        /// write the same property, the one applied later wins.
        /// </summary>
        public MapiContact CreateMapiContact(ContactInfoData contactInfoData)
        {

            MapiContact mapicontact = new MapiContact();

            try
            {
                if (contactInfoData != null)
                {
                   
                    // A list is used only if EmailAddressToString renders it as non-empty text,
                    // and only its first address is copied. For example one entry with name N and
                    // address A renders as "N [A]" and fills Email1, while a single entry with
                    // neither name nor address renders as "" and is skipped.
                    if (contactInfoData.OPFContactCopyDefaultEmailAddress != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultEmailAddress)))
                    {
                        try
                        {
                            var addresslist = MapiEmailAddressToString(contactInfoData.OPFContactCopyDefaultEmailAddress);
                            if(addresslist != null && addresslist.Count > 0)
                            {
                                mapicontact.ElectronicAddresses.Email1.DisplayName = addresslist[0].DisplayName;
                                mapicontact.ElectronicAddresses.Email1.EmailAddress = addresslist[0].Address;
                            }
                        }catch { }
                    }

                    // The default IM address list is written into the DefaultEmailAddress slot,
                    // while the two numbered lists below fill Email2 and Email3.
                    if (contactInfoData.OPFContactCopyDefaultIMAddress != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultIMAddress)))
                    {
                        try
                        {
                            var addresslist = MapiEmailAddressToString(contactInfoData.OPFContactCopyDefaultIMAddress);
                            
                            if (addresslist != null && addresslist.Count > 0)
                            {
                                mapicontact.ElectronicAddresses.DefaultEmailAddress.DisplayName = addresslist[0].DisplayName;
                                mapicontact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = addresslist[0].Address;
                            }
                        }
                        catch { }
                    }

                    if (contactInfoData.OPFContactCopyEmailAddressList1 != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList1)))
                    {
                        try
                        {
                            var addresslist = MapiEmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList1);
                            if (addresslist != null && addresslist.Count > 0)
                            {
                                mapicontact.ElectronicAddresses.Email2.DisplayName = addresslist[0].DisplayName;
                                mapicontact.ElectronicAddresses.Email2.EmailAddress = addresslist[0].Address;
                            }
                        }
                        catch { }
                    }

                    if (contactInfoData.OPFContactCopyEmailAddressList2 != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList2)))
                    {
                        try
                        {
                            var addresslist = MapiEmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList2);
                            if (addresslist != null && addresslist.Count > 0)
                            {
                                mapicontact.ElectronicAddresses.Email3.DisplayName = addresslist[0].DisplayName;
                                mapicontact.ElectronicAddresses.Email3.EmailAddress = addresslist[0].Address;
                            }
                        }
                        catch { }
                    }

                    // The anniversary arrives already reformatted by ParseContactData, while the
                    // birthday further down arrives as the element's raw text; both are parsed
                    // here under the current culture, and a failure loses only that date.
                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAnniversary))
                    {
                        try
                        {
                            mapicontact.Events.WeddingAnniversary = convertStringToDateTime(contactInfoData.OPFContactCopyAnniversary);
                        }
                        catch { }
                    }

                    // The remaining blocks follow one pattern: a null or empty source field leaves
                    // the property untouched, otherwise the decoded text is assigned.
                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAssistantPhone))
                    {
                        try
                        {
                            mapicontact.Telephones.AssistantTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyAssistantPhone);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessFax))
                    {
                        try
                        {
                            mapicontact.ElectronicAddresses.BusinessFax.FaxNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessFax);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessHomePage))
                    {
                        try
                        {
                            mapicontact.PersonalInfo.BusinessHomePage = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessHomePage);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone2))
                    {
                        try
                        {
                            mapicontact.Telephones.Business2TelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessPhone2);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBirthday))
                    {
                        try
                        {
                            mapicontact.Events.Birthday = convertStringToDateTime(contactInfoData.OPFContactCopyBirthday);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCity))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.City = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessCity);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCompany))
                    {
                        try
                        {
                            mapicontact.ProfessionalInfo.CompanyName = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessCompany);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone))
                    {
                        try
                        {
                            mapicontact.Telephones.BusinessTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessPhone);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCellPhone))
                    {
                        try
                        {
                            mapicontact.Telephones.MobileTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyCellPhone);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCountry))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.Country = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessCountry);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessDepartment))
                    {
                        try
                        {
                            mapicontact.ProfessionalInfo.DepartmentName = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessDepartment);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessOffice))
                    {
                        try
                        {
                            mapicontact.ProfessionalInfo.OfficeLocation = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessOffice);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessState))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.StateOrProvince = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessState);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessStreetAddress))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.Street = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessStreetAddress);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessTitle))
                    {
                        try
                        {
                            mapicontact.ProfessionalInfo.Title = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessTitle);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessZip))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.PostalCode = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessZip);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyDisplayName))
                    {
                        try
                        {
                            mapicontact.NameInfo.DisplayName = ReverseUnSignedChar(contactInfoData.OPFContactCopyDisplayName);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyFirstName))
                    {
                        try
                        {
                            mapicontact.NameInfo.GivenName = ReverseUnSignedChar(contactInfoData.OPFContactCopyFirstName);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyLastName))
                    {
                        try
                        {
                            mapicontact.NameInfo.Surname = ReverseUnSignedChar(contactInfoData.OPFContactCopyLastName);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNotes))
                    {
                        try
                        {
                            mapicontact.Body = ReverseUnSignedChar(contactInfoData.OPFContactCopyNotes);
                        }
                        catch { }
                    }

                    // Applied after the notes, so a plain-notes value replaces the body set just
                    // above.
                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNotesPlain))
                    {
                        try
                        {
                            mapicontact.Body = ReverseUnSignedChar(contactInfoData.OPFContactCopyNotesPlain);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeCity))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.City = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeCity);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeState))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.StateOrProvince = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeState);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeStreetAddress))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.Street = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeStreetAddress);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeZip))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.PostalCode = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeZip);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyChildren))
                    {
                        try
                        {
                            // The children text is stored as one single-element array; it is not
                            // split into separate names.
                            mapicontact.PersonalInfo.Children = new string[1];
                            mapicontact.PersonalInfo.Children[0] = ReverseUnSignedChar(contactInfoData.OPFContactCopyChildren);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeFax))
                    {
                        try
                        {
                            mapicontact.ElectronicAddresses.HomeFax.FaxNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeFax);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone))
                    {
                        try
                        {
                            mapicontact.Telephones.HomeTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomePhone);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone2))
                    {
                        try
                        {
                            mapicontact.Telephones.Home2TelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomePhone2);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeWebPage))
                    {
                        try
                        {
                            mapicontact.PersonalInfo.PersonalHomePage = ReverseUnSignedChar(contactInfoData.OPFContactCopyHomeWebPage);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyMiddleName))
                    {
                        try
                        {
                            mapicontact.NameInfo.MiddleName = ReverseUnSignedChar(contactInfoData.OPFContactCopyMiddleName);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNickName))
                    {
                        try
                        {
                            mapicontact.NameInfo.Nickname = ReverseUnSignedChar(contactInfoData.OPFContactCopyNickName);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCity))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.OtherAddress.City = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherCity);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCountry))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.OtherAddress.Country = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherCountry);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherFax))
                    {
                        try
                        {
                            // The other fax number is written into the PrimaryFax slot.
                            mapicontact.ElectronicAddresses.PrimaryFax.FaxNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherFax);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherPhone))
                    {
                        try
                        {
                            mapicontact.Telephones.OtherTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherPhone);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherState))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.OtherAddress.StateOrProvince = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherState);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherStreetAddress))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.OtherAddress.Street = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherStreetAddress);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherZip))
                    {
                        try
                        {
                            mapicontact.PhysicalAddresses.OtherAddress.PostalCode = ReverseUnSignedChar(contactInfoData.OPFContactCopyOtherZip);
                        }
                        catch { }
                    }
                 

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyPager))
                    {
                        try
                        {
                            mapicontact.Telephones.PagerTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyPager);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyRadioPhone))
                    {
                        try
                        {
                            mapicontact.Telephones.RadioTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyRadioPhone);
                        }
                        catch { }
                    }


                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopySetNameSuffix))
                    {
                        try
                        {
                            mapicontact.NameInfo.Generation = ReverseUnSignedChar(contactInfoData.OPFContactCopySetNameSuffix);
                        }
                        catch { }
                    }

                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopySpousesName))
                    {
                        try
                        {
                            mapicontact.PersonalInfo.SpouseName = ReverseUnSignedChar(contactInfoData.OPFContactCopySpousesName);
                        }
                        catch { }
                    }

                    // Runs after the business title, so when both exist this value is the one kept
                    // in ProfessionalInfo.Title.
                    if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyTitle))
                    {
                        try
                        {
                            mapicontact.ProfessionalInfo.Title = ReverseUnSignedChar(contactInfoData.OPFContactCopyTitle);
                        }
                        catch { }
                    }
                }

            }
            catch { }

            return mapicontact;
        }

        /// <summary>
        /// Writes an EML file with the given senders, recipients, date and subject.
        /// </summary>
        /// <param name="emlpath">The path of the EML file to write</param>
        /// <param name="emlfrom">The sender addresses</param>
        /// <param name="emlto">The recipient addresses</param>
        /// <param name="emlbcc">The blind copy addresses</param>
        /// <param name="emailcc">The copy addresses</param>
        /// <param name="emldate">The date of the email</param>
        /// <param name="subject">The subject of the email</param>
        /// <returns>Returns the path of the EML file</returns>
        string createeml(string emlpath, List<OLMEmailAddress> emlfrom, List<OLMEmailAddress> emlto, List<OLMEmailAddress> emlbcc, List<OLMEmailAddress> emailcc, string emldate, string subject)
        {
            try
            {
                // Builds a header-only MIME entity with four address lists, a date and a subject,
                // but no body. CreateMapiMessage loads the written file as its starting
                // MailMessage and adds the body and attachments afterwards.
                Mime mime = new Mime();
                MimeEntity me = mime.MainEntity;


                // Each list is assigned even when its input is null, so the header exists but is
                // empty. Each loop has its own try, so an address that throws drops itself and the
                // later addresses of that list, but not the other lists.
                me.From = new AddressList();
                if (emlfrom != null)
                {
                    try
                    {
                        foreach (var em in emlfrom)
                        {
                            if (em != null)
                            {
                               // MailboxAddress takes the display name first and then the address;
                               // both arrive already decoded from ExtactEmailAddresses.
                               me.From.Add(new MailboxAddress(em.Name, em.Address));
                            }
                        }
                    }
                    catch { }
                }

                me.To = new AddressList();
                if (emlto != null)
                {
                    try
                    {
                        foreach (var em in emlto)
                        {
                            if (em != null)
                            {
                               me.To.Add(new MailboxAddress(em.Name, em.Address));
                            }
                        }
                    }
                    catch { }
                }


                me.Bcc = new AddressList();
                if (emlbcc != null)
                {
                    try
                    {
                        foreach (var em in emlbcc)
                        {
                            if (em != null)
                            {
                                me.Bcc.Add(new MailboxAddress(em.Name, em.Address));
                            }
                        }
                    }
                    catch { }
                }

                me.Cc = new AddressList();
                if (emailcc != null)
                {
                    try
                    {
                        foreach (var em in emailcc)
                        {
                            if (em != null)
                            {
                               me.Cc.Add(new MailboxAddress(em.Name, em.Address));
                            }
                        }
                    }
                    catch { }
                }

                // DateTime.Parse uses the current culture, matching the ToString text that
                // ParseEmailData stored; if parsing fails, the date is not set here.
                if (emldate != null && emldate !="")
                {
                    try
                    {
                        me.Date = DateTime.Parse(emldate);
                    }
                    catch { }
                }

                // A null subject leaves the header unset. CreateMapiMessage passes the output of
                // ReverseUnSignedChar, which is "" rather than null when the subject is missing,
                // so from that caller the header is set, possibly empty.
                if(subject != null)
                {
                    me.Subject = subject;
                }

                // Any failure before or during the write is swallowed and the path is still
                // returned, so the result does not tell the caller whether the file was written.
                mime.ToFile(emlpath);
            }
            catch { }
            
            return emlpath;
        }

        /// <summary>
        /// Copies a file by reading it whole into memory and writing it to destinationPath, which
        /// is created or truncated. Errors are swallowed and destinationPath is returned either
        /// way, so callers check File.Exists, as CreateMapiMessage does.
        /// </summary>
        public string WriteFileToPath(string sourcePath,string destinationPath)
        {

            try
            {
                using (FileStream SourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        byte[] buffer = new byte[SourceStream.Length];

                        int bytesRead = (int)SourceStream.Length;
                        int offset = 0;

                        while (bytesRead > 0)
                        {
                            // Read may return fewer bytes than requested; offset and the remaining
                            // count advance by what came back, and a return of 0 ends the loop
                            // early.
                            int n = SourceStream.Read(buffer, offset, bytesRead);
                            if (n == 0)
                            {
                                break;
                            }
                            offset += n;
                            bytesRead -= n;
                        }
                        bytesRead = buffer.Length;
                        // FileMode.Create truncates an existing destination, so a file left by an
                        // earlier copy with the same name is overwritten.
                        using (FileStream DestinationStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
                        {
                            DestinationStream.Write(buffer, 0, bytesRead);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch { }
            return destinationPath;
        }

        /// <summary>
        /// Appends a backslash-separated relative path to sourcePath one segment at a time,
        /// skipping empty segments, then checks that the result stays inside sourcePath. For
        /// example C:\tmp with a\..\..\x resolves to C:\x and throws ArgumentException. A null or
        /// empty append returns sourcePath unchanged without the check.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            string basePath = sourcePath;

            if (!string.IsNullOrEmpty(append))
            {
                foreach (string p in append.Split(new char[] { '\\' }))
                {
                    if (!string.IsNullOrEmpty(p))
                    {
                        // Path.Combine discards the accumulated path when a segment is rooted,
                        // such as "/etc" on Windows; the containment check below catches that case
                        // as well.
                        sourcePath = Path.Combine(sourcePath, p);
                    }
                }

                if (!IsWithinFolder(basePath, sourcePath))
                {
                    throw new ArgumentException("The path points outside of its base folder.", "append");
                }
            }

            return sourcePath;
        }

        /// <summary>
        /// Compares full paths case-insensitively after trimming trailing separators; the path
        /// counts as inside when it equals the folder or starts with the folder plus a separator.
        /// That separator keeps C:\tmp2\x from passing as inside C:\tmp. A null or empty argument
        /// stands for the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(separators);
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(separators);

            return full.Equals(baseFull, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(baseFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns a parsed email into a MapiMessage. createeml writes the addresses, received time
        /// and decoded subject to empemail.eml under tempPath, the file is loaded as an Aspose
        /// MailMessage, attachments and body are added, and the result is converted. Every call
        /// reuses that one file name, so calls sharing a tempPath overwrite the same seed file. The
        /// load and conversion are not wrapped in a try, so their exceptions reach the caller, and
        /// TempMessage.MessageInfo must not be null.
        /// </summary>
        public MapiMessage CreateMapiMessage(OLMMessageInfo TempMessage)
        {
            MapiMessage mapimesg = new MapiMessage();

            // The folder is created here if missing, because createeml writes its seed file into
            // it.
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
             
            string emlpath = PathCombine(tempPath, "empemail.eml");
            createeml(emlpath, TempMessage.MessageInfo.FromEmailAddress, TempMessage.MessageInfo.ToEmailAddress, TempMessage.MessageInfo.BCCEmailAddress, TempMessage.MessageInfo.CcEmailAddress, TempMessage.MessageInfo.ReceivedTime, ReverseUnSignedChar(TempMessage.MessageInfo.Subject));
            // Loading the seed file gives a MailMessage with headers only. Because createeml
            // swallows its own errors, a missing or unreadable file first shows up as an exception
            // thrown from here.
            Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(emlpath);
           
            if (TempMessage.MessageInfo.EmailAttachments != null && TempMessage.MessageInfo.EmailAttachments.Count > 0)
            {
                // Each attachment is handled in its own try: the name and archive URL come from
                // its attributes, WriteOLMAttachment locates the file, it is copied into tempPath
                // under the attachment name and attached from there. A name that PathCombine
                // rejects, a file not found or a failed copy drops only that attachment.
                foreach (Attachments attachment in TempMessage.MessageInfo.EmailAttachments)
                {
                    try
                    {
                        string attachmentName = "";
                        string attachmentArchivePath = "";
                        string attachmentPath = "";

                        foreach (NodeAttibute att in attachment.Attachment)
                        {
                            // Attribute names are compared in lower case, so any casing of
                            // OPFAttachmentName or OPFAttachmentURL matches; if an attribute
                            // repeats, the last value wins.
                            if (att.Name.ToLower() == "opfattachmentname")
                            {
                                attachmentName = ReverseUnSignedChar(att.Value);
                            }
                            else if (att.Name.ToLower() == "opfattachmenturl")
                            {
                                attachmentArchivePath = ReverseUnSignedChar(att.Value);
                            }
                        }

                        // WriteOLMAttachment returns "" when nothing was found, which File.Exists
                        // reports as missing, so the attachment is skipped.
                        attachmentPath = WriteOLMAttachment(attachmentName, attachmentArchivePath, olmfileInfo);
                        if (File.Exists(attachmentPath))
                        {
                            // The copy gives the attached file the attachment's own name rather
                            // than the archive entry's file name.
                            string opath = PathCombine(tempPath, attachmentName);
                            opath = WriteFileToPath(attachmentPath, opath);
                            if (File.Exists(opath))
                            {
                                mailMessage.Attachments.Add(new Aspose.Email.Attachment(opath, attachmentName));
                            }
                        }


                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The flag strings were cleaned by ParseEmailData, so for example "1E0" became "1".
            // HTML is used only for an exact "1"; in every other case the text body is used,
            // whether or not the rich-text flag is set.
            if (TempMessage.MessageInfo.HasHTML == "1")
            {
                mailMessage.HtmlBody = ReverseUnSignedChar(TempMessage.MessageInfo.HTMLBody);
            }
            else if (TempMessage.MessageInfo.HasRichText == "1")
            {
                mailMessage.Body = ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }
            else
            {
                mailMessage.Body = ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }

            // FromMailMessage converts the assembled message, and the message class is then set
            // explicitly on the result.
            mapimesg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);

            mapimesg.MessageClass = "IPM.Note";

            // Delivery and submit times both take the date loaded from the seed file, which came
            // from ReceivedTime rather than SentTime.
            mapimesg.DeliveryTime = mailMessage.Date;

            mapimesg.ClientSubmitTime = mailMessage.Date;


            return mapimesg;
        }

        /// <summary>
        /// Returns a local file path for an attachment, or "" when none is found. In the default
        /// mode it finds the archive entry whose path matches the attachment URL and extracts it
        /// into tempPath unless a file of that name is already there, so an attachment referenced
        /// again is not extracted twice. In fast mode nothing is extracted: it returns the first
        /// path in the selected folder's attachment list with the same file name, compared without
        /// case. An exception in either mode ends the search and gives "".
        /// </summary>
        public string WriteOLMAttachment(string attachmentname, string attachmentArchivePath, List<OLMFileInfo> olmfileInfo)
        {
            string sFilePath = tempPath;
            bool isFileFound = false;

            if (!szFastConversion)
            {
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                try
                {
                    // The first matching entry wins; the loop stops on success and also on any
                    // error inside the match.
                    foreach (var item in olmfileInfo)
                    {
                        // Slashes and backslashes are removed from both sides before comparing, so
                        // "a/b/c.png" and "a\b\c.png" both become "abc.png" and match; the
                        // comparison is case-sensitive.
                        if (item.FullFilePath.Replace(@"\", "").Replace("/", "") == attachmentArchivePath.Replace(@"\", "").Replace("/", ""))
                        {
                            try
                            {
                                var testtmppath = PathCombine(sFilePath, item.entry.FileName);
                                // A directory standing at the target path is removed first.
                                // Directory.Delete without the recursive flag throws when the
                                // directory is not empty, which the catch below turns into a
                                // stopped search with no file found.
                                if (Directory.Exists(testtmppath))
                                {
                                    Directory.Delete(testtmppath);
                                }

                                // A file already at that path counts as extracted and is reused
                                // without touching the archive.
                                if (!File.Exists(testtmppath))
                                {
                                    // ExtractFiles writes the entry under tempPath; the path
                                    // combined below expects it to land at tempPath plus the
                                    // entry's FileName.
                                    zipfile.ExtractFiles(tempPath, item.entry.FileName);
                                }

                                sFilePath = PathCombine(sFilePath, item.entry.FileName);
                                isFileFound = true;
                                break;
                            }
                            catch (System.Exception)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            }
            else
            {
                try
                {
                    if (_olm_Current_selected_Folder != null && _olm_Current_selected_Folder.attachment_fileList != null)
                    {
                        foreach (var item in _olm_Current_selected_Folder.attachment_fileList)
                        {
                            // The URL's last segment is the key; only when the URL has no segment
                            // at all is the attachment name used instead. A null URL makes
                            // GetLastPathSegment throw, which the outer catch turns into a miss.
                            string fileName = GetLastPathSegment(attachmentArchivePath);

                            if(string.IsNullOrEmpty(fileName))
                            {
                                fileName = attachmentname;
                            }

                            // Both sides are reduced to their last segment and lower-cased, so
                            // "Folder/IMG.PNG" matches "img.png"; an empty key never matches
                            // anything.
                            if (!string.IsNullOrEmpty(fileName)&& GetLastPathSegment(item).ToLower() == GetLastPathSegment(fileName).ToLower())
                            {
                                try
                                {
                                    sFilePath = item;
                                    isFileFound = true;
                                    break;
                                }
                                catch (System.Exception)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            }

            // Both modes end here, so a miss in either returns "" rather than the bare tempPath
            // held in sFilePath.
            if (isFileFound == false)
            {
                sFilePath = "";
            }

            return sFilePath;
        }


        /// <summary>
        /// Replaces every "T" with a space and then parses with DateTime.Parse under the current
        /// culture, so text shaped like yyyy-MM-ddTHH:mm:ss is read as yyyy-MM-dd HH:mm:ss. A null
        /// or empty input returns DateTime.Now instead of failing, so an empty date element becomes
        /// the time of parsing; unparsable text throws FormatException to the caller.
        /// </summary>
        public DateTime convertStringToDateTime(string dateTimeInString)
        {



            if (!string.IsNullOrEmpty(dateTimeInString))
            {
                dateTimeInString = dateTimeInString.Replace("T", " ");


                dti.LongTimePattern = dateFormat;
                DateTime dt = DateTime.Parse(dateTimeInString);
                return dt;
            }
            else
            {
                return DateTime.Now;
            }


        }

        /// <summary>
        /// Collects the attributes of each direct child named messageAttachment into an Attachments
        /// object, in document order, and ignores other children. XName.ToString includes a
        /// namespace in braces, so a namespaced element would not match the plain name. Attribute
        /// values stay encoded; the attachment loops decode them with ReverseUnSignedChar.
        /// </summary>
        public List<Attachments> ExtactAttachmentData(XElement node)
        {
            List<Attachments> lstAttachments = new List<Attachments>();


            foreach (XElement element in node.Elements())
            {
                if (element.Name.ToString() == "messageAttachment")
                {
                    List<NodeAttibute> data = ExtactAttributes(element);

                    Attachments temp = new Attachments();
                    temp.Attachment = data;

                    lstAttachments.Add(temp);
                }
            }



            return lstAttachments;
        }

        /// <summary>
        /// Copies each attribute's local name and raw value into a NodeAttibute list in document
        /// order; namespace prefixes are dropped from the names and nothing is decoded.
        /// </summary>
        public List<NodeAttibute> ExtactAttributes(XElement node)
        {
            List<NodeAttibute> lstNodeAttributes = new List<NodeAttibute>();

            foreach (XAttribute attributeItem in node.Attributes())
            {
                string sName = attributeItem.Name.LocalName;
                string sValue = attributeItem.Value;

                NodeAttibute temp = new NodeAttibute();
                temp.Name = sName;
                temp.Value = sValue;

                lstNodeAttributes.Add(temp);
            }


            return lstNodeAttributes;

        }

        /// <summary>
        /// Splits on both separators and drops empty parts, so "a/b\c.txt" gives "c.txt" and a
        /// trailing separator is ignored. A path with no segment, such as "" or "/", gives null,
        /// and a null path throws.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }

        /// <summary>
        /// Builds an OLMEmailAddress for each child named emailAddress, contactEmailAddress or
        /// appointmentAttendee; the first two read the contact address attributes and the third the
        /// calendar attendee attributes. Address and name are decoded with ReverseUnSignedChar, the
        /// type is kept as is, and a missing attribute leaves its field null. Other children are
        /// skipped, and a child that throws is dropped without stopping the rest.
        /// </summary>
        public List<OLMEmailAddress> ExtactEmailAddresses(XElement node)
        {
            List<OLMEmailAddress> lstEmailAddress = new List<OLMEmailAddress>();

            foreach (var item in node.Elements())
            {
                try
                {
                    string nodeName = item.Name.ToString();

                    if (nodeName == "emailAddress")
                    {
                        List<NodeAttibute> data = ExtactAttributes(item);
                        OLMEmailAddress emailItem = new OLMEmailAddress();

                        foreach (var d in data)
                        {
                            // Attribute names are compared exactly, including case; an attribute
                            // not named here is ignored.
                            if (d.Name == "OPFContactEmailAddressType")
                            {
                                emailItem.type = d.Value;
                            }
                            else if (d.Name == "OPFContactEmailAddressAddress")
                            {
                                emailItem.Address = ReverseUnSignedChar(d.Value);
                            }
                            else if (d.Name == "OPFContactEmailAddressName")
                            {
                                emailItem.Name = ReverseUnSignedChar(d.Value);
                            }
                        }

                        lstEmailAddress.Add(emailItem);
                    }
                    else if (nodeName == "contactEmailAddress")
                    {
                        List<NodeAttibute> data = ExtactAttributes(item);
                        OLMEmailAddress emailItem = new OLMEmailAddress();

                        foreach (var d in data)
                        {
                            if (d.Name == "OPFContactEmailAddressType")
                            {
                                emailItem.type = d.Value;
                            }
                            else if (d.Name == "OPFContactEmailAddressAddress")
                            {
                                emailItem.Address = ReverseUnSignedChar(d.Value);
                            }
                            else if (d.Name == "OPFContactEmailAddressName")
                            {
                                emailItem.Name = ReverseUnSignedChar(d.Value);
                            }
                        }

                        lstEmailAddress.Add(emailItem);
                    }
                    else if (nodeName == "appointmentAttendee")
                    {
                        List<NodeAttibute> data = ExtactAttributes(item);
                        OLMEmailAddress emailItem = new OLMEmailAddress();

                        foreach (var d in data)
                        {
                            if (d.Name == "OPFCalendarAttendeeType")
                            {
                                emailItem.type = d.Value;
                            }
                            else if (d.Name == "OPFCalendarAttendeeAddress")
                            {
                                emailItem.Address = ReverseUnSignedChar(d.Value);
                            }
                            else if (d.Name == "OPFCalendarAttendeeName")
                            {
                                emailItem.Name = ReverseUnSignedChar(d.Value);
                            }
                        }

                        lstEmailAddress.Add(emailItem);
                    }

                }
                catch { }

            }
            return lstEmailAddress;
        }

        /// <summary>
        /// Fills EmailInfoData from the children of an email element, each in its own try, so a bad
        /// child such as an unparsable date loses only that field. Text fields are stored still
        /// encoded and decoded later by CreateMapiMessage and the extract methods. Date fields are
        /// parsed and stored back as DateTime.ToString text in the current culture, which createeml
        /// parses again.
        /// </summary>
        public EmailInfoData ParseEmailData(XElement node)
        {
            EmailInfoData eInfo = new EmailInfoData();

            foreach (var item in node.Elements())
            {
                try
                {
                    string nodeName = item.Name.ToString();

                    switch (nodeName)
                    {
                        // The list is read only when the element has children; otherwise
                        // EmailAttachments stays null, which the attachment loops check before
                        // iterating.
                        case ("OPFMessageCopyAttachmentList"):

                            if (item.HasElements)
                            {
                                eInfo.EmailAttachments = ExtactAttachmentData(item);
                            }
                            break;
                        // The body is trimmed but stays encoded until CreateMapiMessage decodes
                        // it.
                        case ("OPFMessageCopyBody"):
                            eInfo.TextBody = item.Value;
                            if (eInfo.TextBody != null)
                            {
                                eInfo.TextBody = eInfo.TextBody.Trim();
                            }
                            break;
                        // The preview is used only if no body text is stored yet, so its effect
                        // depends on order: a body element after it replaces it, one before it
                        // keeps it out. Each zero-width non-joiner, alone or followed by a space,
                        // becomes a single space.
                        case ("OPFMessageCopyPreview"):
                            if (string.IsNullOrEmpty(eInfo.TextBody))
                            {
                                eInfo.TextBody = item.Value;
                                if (eInfo.TextBody != null)
                                {

                                    eInfo.TextBody = eInfo.TextBody.Trim();
                                    eInfo.TextBody = eInfo.TextBody.Replace("\u200C ", " ");
                                    eInfo.TextBody = eInfo.TextBody.Replace("\u200C", " ");
                                }
                            }
                            break;
                        case ("OPFMessageCopyFromAddresses"):
                            if (item.HasElements)
                            {
                                eInfo.FromEmailAddress = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFMessageCopyGetFlagStatus"):
                            eInfo.FlagStatus = item.Value;
                            break;
                        // The HTML body is trimmed and stays encoded; CreateMapiMessage uses it
                        // only when the HTML flag is exactly "1".
                        case ("OPFMessageCopyHTMLBody"):
                            eInfo.HTMLBody = item.Value;
                            if (eInfo.HTMLBody != null)
                            {
                                eInfo.HTMLBody = eInfo.HTMLBody.Trim();
                            }
                            break;
                        // An empty date element becomes the current time through
                        // convertStringToDateTime rather than staying empty.
                        case ("OPFMessageCopyModDate"):
                            eInfo.ModDate = convertStringToDateTime(item.Value).ToString();
                            break;
                        // ReceivedTime becomes the date header in createeml, so it is formatted
                        // here and parsed again there under the current culture.
                        case ("OPFMessageCopyReceivedTime"):
                            eInfo.ReceivedTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopySentTime"):
                            eInfo.SentTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopyCompletedDateTime"):
                            eInfo.CompletedDateTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopyDueDateTime"):
                            eInfo.DueDateTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopyStartDateTime"):
                            eInfo.StartDateTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopyReminderDateTime"):
                            eInfo.ReminderDateTime = convertStringToDateTime(item.Value).ToString();
                            break;
                        case ("OPFMessageCopyReceivedRepresentingName"):
                            if (item.Value != null)
                            {
                                eInfo.ReceivedRepresentingName = item.Value;
                            }

                            break;
                        // The subject stays encoded; CreateMapiMessage decodes it before writing
                        // the seed file.
                        case ("OPFMessageCopySubject"):
                            eInfo.Subject = item.Value;
                            break;
                        case ("OPFMessageCopyThreadTopic"):
                            eInfo.Topic = item.Value;
                            break;

                        case ("OPFMessageCopyCCAddresses"):
                            if (item.HasElements)
                            {
                                eInfo.CcEmailAddress = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFMessageCopyToAddresses"):
                            if (item.HasElements)
                            {
                                eInfo.ToEmailAddress = ExtactEmailAddresses(item);
                            }
                            break;
                        // Used only when no To list is stored yet: the display text becomes the
                        // name of a single recipient with an empty address. A later
                        // OPFMessageCopyToAddresses element with children still replaces it.
                        case ("OPFMessageCopyDisplayTo"):
                            if (eInfo.ToEmailAddress == null)
                            {
                                try
                                {
                                    OLMEmailAddress emailItem = new OLMEmailAddress();
                                    eInfo.ToEmailAddress = new List<OLMEmailAddress>();
                                    emailItem.Name = ReverseUnSignedChar(item.Value);
                                    emailItem.Address = "";
                                    eInfo.ToEmailAddress.Add(emailItem);
                                }
                                catch { }
                            }
                            break;
                        case ("OPFMessageCopyBCCAddresses"):
                            if (item.HasElements)
                            {
                                eInfo.BCCEmailAddress = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFMessageCopyReplyToAddresses"):
                            if (item.HasElements)
                            {
                                eInfo.ReplyToAddresses = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFMessageCopySenderAddress"):
                            if (item.HasElements)
                            {
                                eInfo.SenderAddress = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFMessageGetCalendarAcceptStatus"):
                            eInfo.CalendarAcceptStatus = item.Value;
                            break;
                        case ("OPFMessageCopyInReplyTo"):
                            eInfo.ReplyTo = item.Value;
                            break;
                        // Removing every "E0" and "e0" turns a value such as "1E0" into "1", the
                        // form CreateMapiMessage tests for.
                        case ("OPFMessageGetHasHTML"):
                            string hashtml = item.Value;
                            hashtml = hashtml.Replace("E0", "");
                            hashtml = hashtml.Replace("e0", "");
                            eInfo.HasHTML = hashtml;
                            break;
                        case ("OPFMessageGetHasRichText"):
                            string hasrichtext = item.Value;
                            hasrichtext = hasrichtext.Replace("E0", "");
                            hasrichtext = hasrichtext.Replace("e0", "");
                            eInfo.HasRichText = hasrichtext;
                            break;
                        case ("OPFMessageGetIsRead"):
                            eInfo.IsRead = item.Value;
                            break;
                        case ("OPFMessageGetOverrideEncoding"):
                            eInfo.Encoding = item.Value;
                            break;
                        case ("OPFMessageGetPriority"):
                            eInfo.Priority = item.Value;
                            break;
                        case ("OPFMessageGetWasSent"):
                            eInfo.WasSent = item.Value;
                            break;
                        case ("OPFMessageIsCalendarMessage"):
                            eInfo.IsCalendarMessage = item.Value;
                            break;
                        case ("OPFMessageIsMeeting"):
                            eInfo.IsMeeting = item.Value;
                            break;
                        case ("OPFMessageIsOutgoing"):
                            eInfo.IsOutgoing = item.Value;
                            break;
                        case ("OPFMessageIsOutgoingMeetingResponse"):
                            eInfo.IsOutgoingMeetingResponse = item.Value;
                            break;
                    }
                }
                catch { }
            }
            return eInfo;
        }

        /// <summary>
        /// Maps each known child of a contact element to a ContactInfoData field, storing empty
        /// text as null. There is no per-child try: a date that fails to parse throws out of the
        /// method, and ParseOLMFile then adds an empty ContactInfoData in its place. Due, start and
        /// anniversary dates are reformatted through convertStringToDateTime, while the birthday,
        /// modification and custom dates keep their raw text.
        /// </summary>
        public ContactInfoData ParseContactData(XElement node)
        {
            ContactInfoData cInfo = new ContactInfoData();

            foreach (var item in node.Elements())
            {
                string nodeName = item.Name.ToString();


                switch (nodeName)
                {
                    // The six address list elements go through ExtactEmailAddresses; an element
                    // without children leaves its list null, which CreateMapiContact treats as
                    // absent.
                    case ("OPFContactCopyDefaultEmailAddress"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyDefaultEmailAddress = ExtactEmailAddresses(item);
                        }
                        break;
                    case ("OPFContactCopyDefaultIMAddress"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyDefaultIMAddress = ExtactEmailAddresses(item);
                        }
                        break;
                    case ("OPFContactCopyEmailAddressList"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyEmailAddressList = ExtactEmailAddresses(item);
                        }
                        break;
                    case ("OPFContactCopyEmailAddressList1"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyEmailAddressList1 = ExtactEmailAddresses(item);
                        }
                        break;
                    case ("OPFContactCopyEmailAddressList2"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyEmailAddressList2 = ExtactEmailAddresses(item);
                        }
                        break;
                    case ("OPFContactCopyIMAddressList"):
                        if (item.HasElements)
                        {
                            cInfo.OPFContactCopyIMAddressList = ExtactEmailAddresses(item);
                        }
                        break;
                    // An empty element here converts to the current time rather than null, because
                    // convertStringToDateTime returns DateTime.Now for empty input.
                    case ("OPFContactCopyDueDateTime"):
                        cInfo.OPFContactCopyDueDateTime = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyDueDateTime))
                        {
                            cInfo.OPFContactCopyDueDateTime = null;
                        }
                        break;
                    case ("OPFContactCopyStartDateTime"):
                        cInfo.OPFContactCopyStartDateTime = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyStartDateTime))
                        {
                            cInfo.OPFContactCopyStartDateTime = null;
                        }
                        break;
                    case ("OPFContactCopyAnniversary"):
                        cInfo.OPFContactCopyAnniversary = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyAnniversary))
                        {
                            cInfo.OPFContactCopyAnniversary = null;
                        }
                        break;
                    // The remaining cases copy the element text and turn empty text into null; the
                    // value stays encoded until CreateMapiContact decodes it.
                    case ("OPFContactCopyAssistantPhone"):
                        cInfo.OPFContactCopyAssistantPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyAssistantPhone))
                        {
                            cInfo.OPFContactCopyAssistantPhone = null;
                        }
                        break;
                    case ("OPFContactCopyAstrologySign"):
                        cInfo.OPFContactCopyAstrologySign = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyAstrologySign))
                        {
                            cInfo.OPFContactCopyAstrologySign = null;
                        }
                        break;
                    case ("OPFContactCopyBloodType"):
                        cInfo.OPFContactCopyBloodType = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBloodType))
                        {
                            cInfo.OPFContactCopyBloodType = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessFax"):
                        cInfo.OPFContactCopyBusinessFax = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessFax))
                        {
                            cInfo.OPFContactCopyBusinessFax = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessHomePage"):
                        cInfo.OPFContactCopyBusinessHomePage = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessHomePage))
                        {
                            cInfo.OPFContactCopyBusinessHomePage = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessPhone2"):
                        cInfo.OPFContactCopyBusinessPhone2 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessPhone2))
                        {
                            cInfo.OPFContactCopyBusinessPhone2 = null;
                        }
                        break;
                    case ("OPFContactCanDelete"):
                        cInfo.OPFContactCanDelete = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCanDelete))
                        {
                            cInfo.OPFContactCanDelete = null;
                        }
                        break;
                    case ("OPFContactCanEdit"):
                        cInfo.OPFContactCanEdit = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCanEdit))
                        {
                            cInfo.OPFContactCanEdit = null;
                        }
                        break;
                    case ("OPFContactCopyAge"):
                        cInfo.OPFContactCopyAge = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyAge))
                        {
                            cInfo.OPFContactCopyAge = null;
                        }
                        break;
                    // The birthday keeps the element's own text rather than being reformatted, so
                    // CreateMapiContact parses the archive's date text directly.
                    case ("OPFContactCopyBirthday"):
                        cInfo.OPFContactCopyBirthday = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBirthday))
                        {
                            cInfo.OPFContactCopyBirthday = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessCity"):
                        cInfo.OPFContactCopyBusinessCity = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessCity))
                        {
                            cInfo.OPFContactCopyBusinessCity = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessCompany"):
                        cInfo.OPFContactCopyBusinessCompany = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessCompany))
                        {
                            cInfo.OPFContactCopyBusinessCompany = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessPhone"):
                        cInfo.OPFContactCopyBusinessPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessPhone))
                        {
                            cInfo.OPFContactCopyBusinessPhone = null;
                        }
                        break;
                    case ("OPFContactCopyCellPhone"):
                        cInfo.OPFContactCopyCellPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCellPhone))
                        {
                            cInfo.OPFContactCopyCellPhone = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessCountry"):
                        cInfo.OPFContactCopyBusinessCountry = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessCountry))
                        {
                            cInfo.OPFContactCopyBusinessCountry = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessDepartment"):
                        cInfo.OPFContactCopyBusinessDepartment = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessDepartment))
                        {
                            cInfo.OPFContactCopyBusinessDepartment = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessOffice"):
                        cInfo.OPFContactCopyBusinessOffice = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessOffice))
                        {
                            cInfo.OPFContactCopyBusinessOffice = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessState"):
                        cInfo.OPFContactCopyBusinessState = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessState))
                        {
                            cInfo.OPFContactCopyBusinessState = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessStreetAddress"):
                        cInfo.OPFContactCopyBusinessStreetAddress = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessStreetAddress))
                        {
                            cInfo.OPFContactCopyBusinessStreetAddress = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessTitle"):
                        cInfo.OPFContactCopyBusinessTitle = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessTitle))
                        {
                            cInfo.OPFContactCopyBusinessTitle = null;
                        }
                        break;
                    case ("OPFContactCopyBusinessZip"):
                        cInfo.OPFContactCopyBusinessZip = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyBusinessZip))
                        {
                            cInfo.OPFContactCopyBusinessZip = null;
                        }
                        break;
                    case ("OPFContactCopyContactImage"):
                        cInfo.OPFContactCopyContactImage = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyContactImage))
                        {
                            cInfo.OPFContactCopyContactImage = null;
                        }
                        break;
                    case ("OPFContactCopyDisplayName"):
                        cInfo.OPFContactCopyDisplayName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyDisplayName))
                        {
                            cInfo.OPFContactCopyDisplayName = null;
                        }
                        break;
                    case ("OPFContactCopyFirstName"):
                        cInfo.OPFContactCopyFirstName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyFirstName))
                        {
                            cInfo.OPFContactCopyFirstName = null;
                        }
                        break;
                    case ("OPFContactCopyLastName"):
                        cInfo.OPFContactCopyLastName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyLastName))
                        {
                            cInfo.OPFContactCopyLastName = null;
                        }
                        break;
                    case ("OPFContactCopyModDate"):
                        cInfo.OPFContactCopyModDate = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyModDate))
                        {
                            cInfo.OPFContactCopyModDate = null;
                        }
                        break;
                    case ("OPFContactCopyNotes"):
                        cInfo.OPFContactCopyNotes = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyNotes))
                        {
                            cInfo.OPFContactCopyNotes = null;
                        }
                        break;
                    case ("OPFContactCopyNotesPlain"):
                        cInfo.OPFContactCopyNotesPlain = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyNotesPlain))
                        {
                            cInfo.OPFContactCopyNotesPlain = null;
                        }
                        break;
                    case ("OPFContactGetFlagStatus"):
                        cInfo.OPFContactGetFlagStatus = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactGetFlagStatus))
                        {
                            cInfo.OPFContactGetFlagStatus = null;
                        }
                        break;
                    case ("OPFContactIsJapaneseContact"):
                        cInfo.OPFContactIsJapaneseContact = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactIsJapaneseContact))
                        {
                            cInfo.OPFContactIsJapaneseContact = null;
                        }
                        break;
                    case ("OPFContactType"):
                        cInfo.OPFContactType = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactType))
                        {
                            cInfo.OPFContactType = null;
                        }
                        break;
                    case ("OPFContactCopyHomeCity"):
                        cInfo.OPFContactCopyHomeCity = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeCity))
                        {
                            cInfo.OPFContactCopyHomeCity = null;
                        }
                        break;
                    case ("OPFContactCopyHomeCountry"):
                        cInfo.OPFContactCopyHomeCountry = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeCountry))
                        {
                            cInfo.OPFContactCopyHomeCountry = null;
                        }
                        break;
                    case ("OPFContactCopyHomeState"):
                        cInfo.OPFContactCopyHomeState = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeState))
                        {
                            cInfo.OPFContactCopyHomeState = null;
                        }
                        break;
                    case ("OPFContactCopyHomeStreetAddress"):
                        cInfo.OPFContactCopyHomeStreetAddress = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeStreetAddress))
                        {
                            cInfo.OPFContactCopyHomeStreetAddress = null;
                        }
                        break;
                    case ("OPFContactCopyHomeZip"):
                        cInfo.OPFContactCopyHomeZip = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeZip))
                        {
                            cInfo.OPFContactCopyHomeZip = null;
                        }
                        break;
                    case ("OPFContactCopyChildren"):
                        cInfo.OPFContactCopyChildren = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyChildren))
                        {
                            cInfo.OPFContactCopyChildren = null;
                        }
                        break;
                    case ("OPFContactCopyCustom1Data"):
                        cInfo.OPFContactCopyCustom1Data = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustom1Data))
                        {
                            cInfo.OPFContactCopyCustom1Data = null;
                        }
                        break;
                    case ("OPFContactCopyCustom2Data"):
                        cInfo.OPFContactCopyCustom2Data = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustom2Data))
                        {
                            cInfo.OPFContactCopyCustom2Data = null;
                        }
                        break;
                    case ("OPFContactCopyCustom3Data"):
                        cInfo.OPFContactCopyCustom3Data = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustom3Data))
                        {
                            cInfo.OPFContactCopyCustom3Data = null;
                        }
                        break;
                    case ("OPFContactCopyCustom4Data"):
                        cInfo.OPFContactCopyCustom4Data = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustom4Data))
                        {
                            cInfo.OPFContactCopyCustom4Data = null;
                        }
                        break;
                    case ("OPFContactCopyCustom5Data"):
                        cInfo.OPFContactCopyCustom5Data = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustom5Data))
                        {
                            cInfo.OPFContactCopyCustom5Data = null;
                        }
                        break;
                    case ("OPFContactCopyCustomDate1"):
                        cInfo.OPFContactCopyCustomDate1 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomDate1))
                        {
                            cInfo.OPFContactCopyCustomDate1 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomDate2"):
                        cInfo.OPFContactCopyCustomDate2 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomDate2))
                        {
                            cInfo.OPFContactCopyCustomDate2 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomDate3"):
                        cInfo.OPFContactCopyCustomDate3 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomDate3))
                        {
                            cInfo.OPFContactCopyCustomDate3 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomPhone1"):
                        cInfo.OPFContactCopyCustomPhone1 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomPhone1))
                        {
                            cInfo.OPFContactCopyCustomPhone1 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomPhone2"):
                        cInfo.OPFContactCopyCustomPhone2 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomPhone2))
                        {
                            cInfo.OPFContactCopyCustomPhone2 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomPhone3"):
                        cInfo.OPFContactCopyCustomPhone3 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomPhone3))
                        {
                            cInfo.OPFContactCopyCustomPhone3 = null;
                        }
                        break;
                    case ("OPFContactCopyCustomPhone4"):
                        cInfo.OPFContactCopyCustomPhone4 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyCustomPhone4))
                        {
                            cInfo.OPFContactCopyCustomPhone4 = null;
                        }
                        break;
                    case ("OPFContactCopyFuriganaChildrensNames"):
                        cInfo.OPFContactCopyFuriganaChildrensNames = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyFuriganaChildrensNames))
                        {
                            cInfo.OPFContactCopyFuriganaChildrensNames = null;
                        }
                        break;
                    case ("OPFContactCopyHomeFax"):
                        cInfo.OPFContactCopyHomeFax = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeFax))
                        {
                            cInfo.OPFContactCopyHomeFax = null;
                        }
                        break;
                    case ("OPFContactCopyHomePhone"):
                        cInfo.OPFContactCopyHomePhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomePhone))
                        {
                            cInfo.OPFContactCopyHomePhone = null;
                        }
                        break;
                    case ("OPFContactCopyHomePhone2"):
                        cInfo.OPFContactCopyHomePhone2 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomePhone2))
                        {
                            cInfo.OPFContactCopyHomePhone2 = null;
                        }
                        break;
                    case ("OPFContactCopyHomeWebPage"):
                        cInfo.OPFContactCopyHomeWebPage = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyHomeWebPage))
                        {
                            cInfo.OPFContactCopyHomeWebPage = null;
                        }
                        break;
                    case ("OPFContactCopyInterests"):
                        cInfo.OPFContactCopyInterests = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyInterests))
                        {
                            cInfo.OPFContactCopyInterests = null;
                        }
                        break;
                    case ("OPFContactCopyMiddleName"):
                        cInfo.OPFContactCopyMiddleName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyMiddleName))
                        {
                            cInfo.OPFContactCopyMiddleName = null;
                        }
                        break;
                    case ("OPFContactCopyNickName"):
                        cInfo.OPFContactCopyNickName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyNickName))
                        {
                            cInfo.OPFContactCopyNickName = null;
                        }
                        break;
                    case ("OPFContactCopyOtherCity"):
                        cInfo.OPFContactCopyOtherCity = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherCity))
                        {
                            cInfo.OPFContactCopyOtherCity = null;
                        }
                        break;
                    case ("OPFContactCopyOtherCountry"):
                        cInfo.OPFContactCopyOtherCountry = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherCountry))
                        {
                            cInfo.OPFContactCopyOtherCountry = null;
                        }
                        break;
                    case ("OPFContactCopyOtherFax"):
                        cInfo.OPFContactCopyOtherFax = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherFax))
                        {
                            cInfo.OPFContactCopyOtherFax = null;
                        }
                        break;
                    case ("OPFContactCopyOtherPhone"):
                        cInfo.OPFContactCopyOtherPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherPhone))
                        {
                            cInfo.OPFContactCopyOtherPhone = null;
                        }
                        break;
                    case ("OPFContactCopyOtherState"):
                        cInfo.OPFContactCopyOtherState = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherState))
                        {
                            cInfo.OPFContactCopyOtherState = null;
                        }
                        break;
                    case ("OPFContactCopyOtherStreetAddress"):
                        cInfo.OPFContactCopyOtherStreetAddress = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherStreetAddress))
                        {
                            cInfo.OPFContactCopyOtherStreetAddress = null;
                        }
                        break;
                    case ("OPFContactCopyOtherZip"):
                        cInfo.OPFContactCopyOtherZip = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyOtherZip))
                        {
                            cInfo.OPFContactCopyOtherZip = null;
                        }
                        break;
                    case ("OPFContactCopyPager"):
                        cInfo.OPFContactCopyPager = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyPager))
                        {
                            cInfo.OPFContactCopyPager = null;
                        }
                        break;
                    case ("OPFContactCopyRadioPhone"):
                        cInfo.OPFContactCopyRadioPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyRadioPhone))
                        {
                            cInfo.OPFContactCopyRadioPhone = null;
                        }
                        break;
                    case ("OPFContactCopySetNameSuffix"):
                        cInfo.OPFContactCopySetNameSuffix = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopySetNameSuffix))
                        {
                            cInfo.OPFContactCopySetNameSuffix = null;
                        }
                        break;
                    case ("OPFContactCopySpousesName"):
                        cInfo.OPFContactCopySpousesName = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopySpousesName))
                        {
                            cInfo.OPFContactCopySpousesName = null;
                        }
                        break;
                    case ("OPFContactCopyTitle"):
                        cInfo.OPFContactCopyTitle = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCopyTitle))
                        {
                            cInfo.OPFContactCopyTitle = null;
                        }
                        break;
                    case ("OPFContactCustomData5"):
                        cInfo.OPFContactCustomData5 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCustomData5))
                        {
                            cInfo.OPFContactCustomData5 = null;
                        }
                        break;
                    case ("OPFContactCustomData6"):
                        cInfo.OPFContactCustomData6 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCustomData6))
                        {
                            cInfo.OPFContactCustomData6 = null;
                        }
                        break;
                    case ("OPFContactCustomData7"):
                        cInfo.OPFContactCustomData7 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCustomData7))
                        {
                            cInfo.OPFContactCustomData7 = null;
                        }
                        break;
                    case ("OPFContactCustomData8"):
                        cInfo.OPFContactCustomData8 = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactCustomData8))
                        {
                            cInfo.OPFContactCustomData8 = null;
                        }
                        break;
                    case ("OPFContactMainPhone"):
                        cInfo.OPFContactMainPhone = item.Value;
                        if (string.IsNullOrEmpty(cInfo.OPFContactMainPhone))
                        {
                            cInfo.OPFContactMainPhone = null;
                        }
                        break;
                }
            }
            return cInfo;
        }

        /// <summary>
        /// Maps the children of an appointment element to AppointmentInfoData, each in its own try
        /// so a bad child loses only that field. Date children are reformatted through
        /// convertStringToDateTime; the rest are raw text, with empty text stored as null.
        /// </summary>
        public AppointmentInfoData ParseAppointmentData(XElement node)
        {
            AppointmentInfoData aInfo = new AppointmentInfoData();

            foreach (var item in node.Elements())
            {
                try
                {
                    string nodeName = item.Name.ToString();

                    switch (nodeName)
                    {
                        // The attendee list comes from appointmentAttendee children through
                        // ExtactEmailAddresses; an element with no children leaves it null, and
                        // CreateMapiAppointment then keeps any attendees that came from the ICS
                        // data.
                        case ("OPFCalendarEventCopyAttendeeList"):
                            if (item.HasElements)
                            {
                                aInfo.OPFCalendarEventCopyAttendeeList = ExtactEmailAddresses(item);
                            }
                            break;
                        case ("OPFCalendarEventCopyOrganizer"):
                            aInfo.OPFCalendarEventCopyOrganizer = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyOrganizer))
                            {
                                aInfo.OPFCalendarEventCopyOrganizer = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyDescription"):
                            aInfo.OPFCalendarEventCopyDescription = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyDescription))
                            {
                                aInfo.OPFCalendarEventCopyDescription = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyDescriptionPlain"):
                            aInfo.OPFCalendarEventCopyDescriptionPlain = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyDescriptionPlain))
                            {
                                aInfo.OPFCalendarEventCopyDescriptionPlain = null;
                            }
                            break;
                        case ("OPFContactMainPhone"):
                            aInfo.InvitationsHaveBeenSent = item.Value;
                            if (string.IsNullOrEmpty(aInfo.InvitationsHaveBeenSent))
                            {
                                aInfo.InvitationsHaveBeenSent = null;
                            }
                            break;
                        case ("OPFCalendarEventAllowNewTimeProposal"):
                            aInfo.OPFCalendarEventAllowNewTimeProposal = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventAllowNewTimeProposal))
                            {
                                aInfo.OPFCalendarEventAllowNewTimeProposal = null;
                            }
                            break;
                        // Date children pass through convertStringToDateTime, so an empty element
                        // becomes the current time and a bad value throws into this child's catch,
                        // leaving the field null.
                        case ("OPFCalendarEventCopyDismissTime"):
                            aInfo.OPFCalendarEventCopyDismissTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyDismissTime))
                            {
                                aInfo.OPFCalendarEventCopyDismissTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyEndTime"):
                            aInfo.OPFCalendarEventCopyEndTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyEndTime))
                            {
                                aInfo.OPFCalendarEventCopyEndTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyEndTimeZone"):
                            aInfo.OPFCalendarEventCopyEndTimeZone = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyEndTimeZone))
                            {
                                aInfo.OPFCalendarEventCopyEndTimeZone = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyFreeBusyStatus"):
                            aInfo.OPFCalendarEventCopyFreeBusyStatus = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyFreeBusyStatus))
                            {
                                aInfo.OPFCalendarEventCopyFreeBusyStatus = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyModDate"):
                            aInfo.OPFCalendarEventCopyModDate = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyModDate))
                            {
                                aInfo.OPFCalendarEventCopyModDate = null;
                            }
                            break;
                        // Kept as text; CreateMapiAppointment later needs it to parse as an
                        // integer.
                        case ("OPFCalendarEventCopyReminderDelta"):
                            aInfo.OPFCalendarEventCopyReminderDelta = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyReminderDelta))
                            {
                                aInfo.OPFCalendarEventCopyReminderDelta = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyStartTime"):
                            aInfo.OPFCalendarEventCopyStartTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyStartTime))
                            {
                                aInfo.OPFCalendarEventCopyStartTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyReminderTime"):
                            aInfo.OPFCalendarEventCopyReminderTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyReminderTime))
                            {
                                aInfo.OPFCalendarEventCopyReminderTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopySummary"):
                            aInfo.OPFCalendarEventCopySummary = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopySummary))
                            {
                                aInfo.OPFCalendarEventCopySummary = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyTravelTime"):
                            aInfo.OPFCalendarEventCopyTravelTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyTravelTime))
                            {
                                aInfo.OPFCalendarEventCopyTravelTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyUUID"):
                            aInfo.OPFCalendarEventCopyUUID = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyUUID))
                            {
                                aInfo.OPFCalendarEventCopyUUID = null;
                            }
                            break;
                        case ("OPFCalendarEventGetAcceptStatus"):
                            aInfo.OPFCalendarEventGetAcceptStatus = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetAcceptStatus))
                            {
                                aInfo.OPFCalendarEventGetAcceptStatus = null;
                            }
                            break;
                        case ("OPFCalendarEventGetEndTimeZoneSetToDefault"):
                            aInfo.OPFCalendarEventGetEndTimeZoneSetToDefault = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetEndTimeZoneSetToDefault))
                            {
                                aInfo.OPFCalendarEventGetEndTimeZoneSetToDefault = null;
                            }
                            break;
                        // Stored raw; CreateMapiAppointment decodes it and compares the result
                        // with "1".
                        case ("OPFCalendarEventGetHasReminder"):
                            aInfo.OPFCalendarEventGetHasReminder = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetHasReminder))
                            {
                                aInfo.OPFCalendarEventGetHasReminder = null;
                            }
                            break;
                        case ("OPFCalendarEventGetIsAllDayEvent"):
                            aInfo.OPFCalendarEventGetIsAllDayEvent = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetIsAllDayEvent))
                            {
                                aInfo.OPFCalendarEventGetIsAllDayEvent = null;
                            }
                            break;
                        case ("OPFCalendarEventGetIsPrivate"):
                            aInfo.OPFCalendarEventGetIsPrivate = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetIsPrivate))
                            {
                                aInfo.OPFCalendarEventGetIsPrivate = null;
                            }
                            break;
                        // The ICS text is stored as is; CreateMapiAppointment encodes it as UTF-8
                        // and loads it to build the base calendar.
                        case ("OPFCalendarEventGetStartTimeZoneICSData"):
                            aInfo.OPFCalendarEventGetStartTimeZoneICSData = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetStartTimeZoneICSData))
                            {
                                aInfo.OPFCalendarEventGetStartTimeZoneICSData = null;
                            }
                            break;
                        case ("OPFCalendarEventGetStartTimeZoneSetToDefault"):
                            aInfo.OPFCalendarEventGetStartTimeZoneSetToDefault = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventGetStartTimeZoneSetToDefault))
                            {
                                aInfo.OPFCalendarEventGetStartTimeZoneSetToDefault = null;
                            }
                            break;
                        case ("OPFCalendarEventIsRecurring"):
                            aInfo.OPFCalendarEventIsRecurring = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventIsRecurring))
                            {
                                aInfo.OPFCalendarEventIsRecurring = null;
                            }
                            break;
                        case ("OPFCalendarEventSetIsOwner"):
                            aInfo.OPFCalendarEventSetIsOwner = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventSetIsOwner))
                            {
                                aInfo.OPFCalendarEventSetIsOwner = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyLocation"):
                            aInfo.OPFCalendarEventCopyLocation = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyLocation))
                            {
                                aInfo.OPFCalendarEventCopyLocation = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyStartTimeZone"):
                            aInfo.OPFCalendarEventCopyStartTimeZone = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyStartTimeZone))
                            {
                                aInfo.OPFCalendarEventCopyStartTimeZone = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyOriginalReminderTime"):
                            aInfo.OPFCalendarEventCopyOriginalReminderTime = convertStringToDateTime(item.Value).ToString();
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyOriginalReminderTime))
                            {
                                aInfo.OPFCalendarEventCopyOriginalReminderTime = null;
                            }
                            break;
                        case ("OPFCalendarEventCopyRecurrence"):
                            aInfo.OPFCalendarEventCopyRecurrence = item.Value;
                            if (string.IsNullOrEmpty(aInfo.OPFCalendarEventCopyRecurrence))
                            {
                                aInfo.OPFCalendarEventCopyRecurrence = null;
                            }
                            break;
                        case ("InvitationsHaveBeenSent"):
                            aInfo.InvitationsHaveBeenSent = item.Value;
                            if (string.IsNullOrEmpty(aInfo.InvitationsHaveBeenSent))
                            {
                                aInfo.InvitationsHaveBeenSent = null;
                            }
                            break;
                    }
                }
                catch { }

            }
            return aInfo;
        }

        /// <summary>
        /// Maps the children of a task element to TaskInfoData with no per-child try, so an
        /// unparsable date throws out of the method and ParseOLMFile adds an empty TaskInfoData
        /// instead. Reminder, completion, modification and due dates are reformatted through
        /// convertStringToDateTime; name, notes and priority are raw text, with empty text stored
        /// as null.
        /// </summary>
        public TaskInfoData ParseTaskData(XElement node)
        {
            TaskInfoData tInfo = new TaskInfoData();

            foreach (var item in node.Elements())
            {
                string nodeName = item.Name.ToString();

                switch (nodeName)
                {
                    // The reminder time later also becomes the task's start date in
                    // CreateMapiTask.
                    case ("OPFTaskCopyReminderTime"):
                        tInfo.OPFTaskCopyReminderTime = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyReminderTime))
                        {
                            tInfo.OPFTaskCopyReminderTime = null;
                        }
                        break;
                    case ("OPFTaskCopyCompletedDateTime"):
                        tInfo.OPFTaskCopyCompletedDateTime = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyCompletedDateTime))
                        {
                            tInfo.OPFTaskCopyCompletedDateTime = null;
                        }
                        break;
                    case ("OPFTaskCopyModDate"):
                        tInfo.OPFTaskCopyModDate = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyModDate))
                        {
                            tInfo.OPFTaskCopyModDate = null;
                        }
                        break;
                    case ("OPFTaskCopyName"):
                        tInfo.OPFTaskCopyName = item.Value;
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyName))
                        {
                            tInfo.OPFTaskCopyName = null;
                        }
                        break;
                    case ("OPFTaskCopyNote"):
                        tInfo.OPFTaskCopyNote = item.Value;
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyNote))
                        {
                            tInfo.OPFTaskCopyNote = null;
                        }
                        break;
                    // Both note forms are kept; CreateMapiTask applies the plain one after the
                    // other, so it replaces it as body.
                    case ("OPFTaskCopyNotePlain"):
                        tInfo.OPFTaskCopyNotePlain = item.Value;
                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyNotePlain))
                        {
                            tInfo.OPFTaskCopyNotePlain = null;
                        }
                        break;
                    case ("OPFTaskGetPriority"):
                        tInfo.OPFTaskGetPriority = item.Value;
                        if (string.IsNullOrEmpty(tInfo.OPFTaskGetPriority))
                        {
                            tInfo.OPFTaskGetPriority = null;
                        }
                        break;
                    case ("OPFTaskCopyDueDateTime"):
                        tInfo.OPFTaskCopyDueDateTime = convertStringToDateTime(item.Value).ToString();

                        if (string.IsNullOrEmpty(tInfo.OPFTaskCopyDueDateTime))
                        {
                            tInfo.OPFTaskCopyReminderTime = null;
                        }
                        break;
                }
            }
            return tInfo;
        }

        /// <summary>
        /// Same pattern for note elements: creation and modification dates are reformatted, title
        /// and text are kept raw with empty text stored as null, and a date that fails to parse
        /// throws to ParseOLMFile.
        /// </summary>
        public NoteInfoData ParseNoteData(XElement node)
        {
            NoteInfoData nInfo = new NoteInfoData();

            foreach (var item in node.Elements())
            {
                string nodeName = item.Name.ToString();

                switch (nodeName)
                {
                    case ("OPFNoteCopyCreationDate"):
                        nInfo.OPFNoteCopyCreationDate = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(nInfo.OPFNoteCopyCreationDate))
                        {
                            nInfo.OPFNoteCopyCreationDate = null;
                        }
                        break;
                    case ("OPFNoteCopyModDate"):
                        nInfo.OPFNoteCopyModDate = convertStringToDateTime(item.Value).ToString();
                        if (string.IsNullOrEmpty(nInfo.OPFNoteCopyModDate))
                        {
                            nInfo.OPFNoteCopyModDate = null;
                        }
                        break;
                    // Title and text stay encoded until CreateMapiNote decodes them.
                    case ("OPFNoteCopyText"):
                        nInfo.OPFNoteCopyText = item.Value;
                        if (string.IsNullOrEmpty(nInfo.OPFNoteCopyText))
                        {
                            nInfo.OPFNoteCopyText = null;
                        }
                        break;
                    case ("OPFNoteCopyTitle"):
                        nInfo.OPFNoteCopyTitle = item.Value;
                        if (string.IsNullOrEmpty(nInfo.OPFNoteCopyTitle))
                        {
                            nInfo.OPFNoteCopyTitle = null;
                        }
                        break;
                }
            }
            return nInfo;
        }

        /// <summary>
        /// Rewrites raw item text so XmlReader accepts it: every ampersand and the &lt;adv&gt;
        /// markers become placeholder tokens, and control characters become spaces. Entity decoding
        /// is thereby put off: the parser sees "--AND--amp;" as plain text, and ReverseUnSignedChar
        /// restores the entity after parsing. A null input throws.
        /// </summary>
        public string RemoveUnSignedChar(string str)
        {
            // "&nbsp" has to be replaced before the bare "&", because the next line would
            // otherwise turn it into "--AND--nbsp" and ReverseUnSignedChar would not restore it as
            // one token. Running the method a second time changes nothing, since no token contains
            // "&", so files already rewritten can be read again.
            str = str.Replace("&nbsp", "--ANDSPACE--");
            str = str.Replace("&", "--AND--");
            // The <adv> markers in these two casings are hidden as tokens so the XML parser does
            // not read them as elements; ReverseUnSignedChar restores them. Other casings, such as
            // <Adv>, are left alone.
            str = str.Replace("<adv>", "-lt-adv-gt-");
            str = str.Replace("<ADV>", "-lt-ADV-gt-");
            // XML 1.0 allows no characters below U+0020 other than tab, line feed and carriage
            // return. Together with the expression below, every character from U+0000 to U+001F
            // except line feed and carriage return becomes a space; tab, though allowed, is
            // replaced too.
            str = str.Replace('\0', ' ');
            str = str.Replace('\x0001', ' ');
            str = str.Replace('\x0002', ' ');
            str = str.Replace('\x0003', ' ');
            str = str.Replace('\x0004', ' ');
            str = str.Replace('\x0005', ' ');
            str = str.Replace('\x0006', ' ');
            str = str.Replace('\x0007', ' ');
            str = str.Replace('\x0008', ' ');
            str = str.Replace('\x0009', ' ');
            str = str.Replace('\x0010', ' ');
            str = System.Text.RegularExpressions.Regex.Replace(str, "[\u000B\u000C\u000E-\u001F]", " ");

            // Remove NUL chracter
            str = str.Replace("\0", string.Empty);
            return str;
        }

        /// <summary>
        /// Undoes RemoveUnSignedChar's placeholders and decodes the five predefined XML entities. A
        /// null or empty input gives "", so callers may pass fields that were never set. Numeric
        /// character references such as &amp;#233; are left as they are.
        /// </summary>
        public string ReverseUnSignedChar(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {

                str = str.Replace("--ANDSPACE--", "&nbsp");
                str = str.Replace("-lt-adv-gt-", "<adv>");
                str = str.Replace("-lt-ADV-gt-", "<ADV>");
                // "--AND--" is turned back into "&" before the entities are decoded. For example,
                // "--AND--amp;lt;" becomes "&amp;lt;", then "&lt;".
                str = str.Replace("--AND--", "&");
                str = str.Replace("&apos;", "'");
                str = str.Replace("&quot;", "\"");
                str = str.Replace("&lt;", "<");
                str = str.Replace("&gt;", ">");
                // "&amp;" is decoded last, so entity text that was escaped stays entity text.
                str = str.Replace("&amp;", "&");
            }
            else
            {
                str = "";
            }

            return str;
        }

        /// <summary>
        /// Builds an Aspose MailAddressCollection from the list, using "" for a missing name or
        /// address. Each entry is built in its own try, so one that the MailAddress constructor
        /// rejects is skipped while the rest are kept; a null list gives an empty collection.
        /// CreateMapiContact takes only the first element.
        /// </summary>
        public Aspose.Email.MailAddressCollection MapiEmailAddressToString(List<OLMEmailAddress> email)
        {
            Aspose.Email.MailAddressCollection addrList = new Aspose.Email.MailAddressCollection();
            if(email != null)
            {
                foreach (var item in email)
                {
                    try
                    {
                        string name = "";
                        string address = "";

                        if (!string.IsNullOrEmpty(item.Name))
                        {
                            name = item.Name;
                        }

                        if (!string.IsNullOrEmpty(item.Address))
                        {
                            address = item.Address;
                        }

                        Aspose.Email.MailAddress addr1 = new Aspose.Email.MailAddress(address, name);
                        addrList.Add(addr1);

                    }
                    catch { }
                }
            }
            
            
            return addrList;
        }

        /// <summary>
        /// Renders the list as text, one part per entry joined by commas: the name, or the address
        /// when there is no name, followed by the address in brackets when one exists. Name N with
        /// address A gives "N [A]", address A alone gives "A [A]", and an entry with neither gives
        /// "". A null list gives "", while a null entry throws.
        /// </summary>
        public string EmailAddressToString(List<OLMEmailAddress> email)
        {
            List<string> finalString = new List<string>();
            string x = "";
            if (email != null)
            {
                foreach (var item in email)
                {
                    string tempEmail = "";
                    if (!string.IsNullOrEmpty(item.Name))
                    {
                        tempEmail = tempEmail + item.Name;
                    }
                    else if (!string.IsNullOrEmpty(item.Address))
                    {
                        tempEmail = tempEmail + item.Address;
                    }

                    if (!string.IsNullOrEmpty(item.Address))
                    {
                        tempEmail = tempEmail + " [" + item.Address + "]";
                    }


                    finalString.Add(tempEmail);
                }

                x = string.Join(",", finalString.ToArray());
            }
            return x;
        }
        /// <summary>
        /// Extracts one item file from the archive into a MessagePrivew folder under tempPath,
        /// cleans it in place with RemoveUnSignedChar, parses it with ParseOLMFile and then
        /// resolves each email attachment to a local path. A file already present is reused without
        /// extracting again. Any failure leaves the message as parsed so far, at worst an empty
        /// OLMMessageInfo.
        /// </summary>
        public OLMMessageInfo ExtractOLMMessageNew(SevenZipExtractor zipfile, ArchiveFileInfo entry, string FileName)
        {
            OLMMessageInfo message = new OLMMessageInfo();

            if (FileName != null)
            {
                try
                {
                    string messagePrivewFolderPath = PathCombine(tempPath, "MessagePrivew");
                    if (!Directory.Exists(messagePrivewFolderPath))
                    {
                        Directory.CreateDirectory(messagePrivewFolderPath);
                    }

                    // FileName may contain backslashes; PathCombine turns them into subfolders and
                    // throws if they lead outside the preview folder, which the outer catch turns
                    // into an empty message.
                    string messageExtractedFilePath = PathCombine(messagePrivewFolderPath, FileName);
                    if (!File.Exists(messageExtractedFilePath))
                    {
                        try
                        {
                            // The entry is extracted by its index into the preview folder; an
                            // error is written to the console and the file checks below decide
                            // what happens next.
                            zipfile.ExtractFiles(messagePrivewFolderPath, entry.Index);
                        }
                        catch (Exception exp)
                        {
                            Console.WriteLine(exp.Message);
                        }

                    }

                    // If the expected file is still missing, the name is retried with :, #, %, &,
                    // {, }, < and > each replaced by an underscore, so "a:b#c.xml" becomes
                    // "a_b_c.xml".
                    if (!File.Exists(messageExtractedFilePath))
                    {
                        if (FileName.Contains(":") || FileName.Contains("#") || FileName.Contains("%") || FileName.Contains("&") || FileName.Contains("{") || FileName.Contains("}") || FileName.Contains("<") || FileName.Contains(">"))
                        {
                            FileName = FileName.Replace(":", "_");
                            FileName = FileName.Replace("#", "_");
                            FileName = FileName.Replace("%", "_");
                            FileName = FileName.Replace("&", "_");
                            FileName = FileName.Replace("{", "_");
                            FileName = FileName.Replace("}", "_");
                            FileName = FileName.Replace("<", "_");
                            FileName = FileName.Replace(">", "_");
                        }
                        messageExtractedFilePath = PathCombine(messagePrivewFolderPath, FileName);
                    }

                    if (File.Exists(messageExtractedFilePath))
                    {
                        string fileContent = "";

                        try
                        {
                            StreamReader r1 = new StreamReader(messageExtractedFilePath);
                            fileContent = r1.ReadToEnd();
                            // The cleaned text replaces the file before XmlReader opens it; if
                            // reading or writing fails, parsing still runs on whatever the file
                            // holds.
                            fileContent = RemoveUnSignedChar(fileContent);
                            r1.Close();
                            System.IO.File.WriteAllText(messageExtractedFilePath, fileContent);
                        }
                        catch
                        {

                        }
                        try
                        {
                            using (XmlReader r = XmlReader.Create(messageExtractedFilePath))
                            {
                                XDocument x = XDocument.Load(r);
                                message = ParseOLMFile(x.Root);
                            }
                        }
                        catch
                        {

                        }
                    }

                }
                catch (Exception)
                {

                }

            }

            try
            {
                // FullPath and attachmentName are set only when WriteOLMAttachment found a file,
                // so unresolved attachments keep their unset values.
                if (message.MessageInfo != null && message.MessageInfo.EmailAttachments != null)
                {
                    foreach (Attachments attachment in message.MessageInfo.EmailAttachments)
                    {
                        try
                        {
                            string attachmentName = "";
                            string attachmentArchivePath = "";
                            string attachmentPath = "";

                            foreach (NodeAttibute att in attachment.Attachment)
                            {
                                if (att.Name.ToLower() == "opfattachmentname")
                                {
                                    attachmentName = ReverseUnSignedChar(att.Value);
                                }
                                else if (att.Name.ToLower() == "opfattachmenturl")
                                {
                                    attachmentArchivePath = ReverseUnSignedChar(att.Value);
                                }
                            }

                            attachmentPath = WriteOLMAttachment(attachmentName, attachmentArchivePath, olmfileInfo);
                            if (!string.IsNullOrEmpty(attachmentPath))
                            {
                                attachment.FullPath = attachmentPath;
                                attachment.attachmentName = attachmentName;
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch { }


            return message;
        }

        /// <summary>
        /// Same steps as the archive overload, for an item file already on disk: the file is
        /// cleaned, rewritten in place and parsed, then its attachments are resolved.
        /// </summary>
        public OLMMessageInfo ExtractOLMMessageNew(string _olm_message_FilePath,bool from_dir)
        {
            OLMMessageInfo message = new OLMMessageInfo();

            if (_olm_message_FilePath != null)
            {
                try
                {
                    // A missing file leaves the message empty; the attachment step below still
                    // runs but has nothing to resolve.
                    if (File.Exists(_olm_message_FilePath))
                    {

                        string fileContent = "";

                        try
                        {
                            StreamReader r1 = new StreamReader(_olm_message_FilePath);
                            fileContent = r1.ReadToEnd();
                            fileContent = RemoveUnSignedChar(fileContent);
                            r1.Close();
                            System.IO.File.WriteAllText(_olm_message_FilePath, fileContent);
                        }
                        catch
                        {

                        }
                        try
                        {

                            using (XmlReader r = XmlReader.Create(_olm_message_FilePath))
                            {
                                XDocument x = XDocument.Load(r);
                                message = ParseOLMFile(x.Root);
                            }
                        }
                        catch
                        {

                        }
                    }

                }
                catch (Exception)
                {

                }

            }

            try
            {
                if (message.MessageInfo != null && message.MessageInfo.EmailAttachments != null)
                {
                    foreach (Attachments attachment in message.MessageInfo.EmailAttachments)
                    {
                        try
                        {
                            string attachmentName = "";
                            string attachmentArchivePath = "";
                            string attachmentPath = "";

                            foreach (NodeAttibute att in attachment.Attachment)
                            {
                                if (att.Name.ToLower() == "opfattachmentname")
                                {
                                    attachmentName = ReverseUnSignedChar(att.Value);
                                }
                                else if (att.Name.ToLower() == "opfattachmenturl")
                                {
                                    attachmentArchivePath = ReverseUnSignedChar(att.Value);
                                }
                            }

                            // Unlike the archive overload, FullPath and attachmentName are
                            // assigned even when nothing was found, so FullPath is then "".
                            attachmentPath = WriteOLMAttachment(attachmentName, attachmentArchivePath, olmfileInfo);
                            attachment.FullPath = attachmentPath;
                            attachment.attachmentName = attachmentName;

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch { }


            return message;
        }
        /// <summary>
        /// Parses an item that must already exist at tempPath plus the entry's FileName; nothing is
        /// extracted here. The file is cleaned and rewritten in place before parsing, attachments
        /// are not resolved, and any failure, including a missing file, returns an empty
        /// OLMMessageInfo.
        /// </summary>
        public OLMMessageInfo ExtractOLMMessage(ArchiveFileInfo entry)
        {
            OLMMessageInfo message = new OLMMessageInfo();

            try
            {
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                string fileContent = "";
                string sFilePath = PathCombine(tempPath, entry.FileName);

                StreamReader r1 = new StreamReader(sFilePath);
                fileContent = r1.ReadToEnd();
                fileContent = RemoveUnSignedChar(fileContent);
                r1.Close();
                System.IO.File.WriteAllText(sFilePath, fileContent);

                using (XmlReader r = XmlReader.Create(sFilePath))
                {
                    XDocument x = XDocument.Load(r);
                    message = ParseOLMFile(x.Root);
                }

            }
            catch (Exception)
            {

            }

            return message;
        }

        /// <summary>
        /// Sends each child of the root element, by name, to the matching parser. messagetype ends
        /// up as the kind of the last recognised child; an email child with content replaces
        /// MessageInfo, while each contact, appointment, task or note child with content adds one
        /// entry to its list. MessageInfo stays null when no email child with content exists.
        /// </summary>
        public OLMMessageInfo ParseOLMFile(XElement node)
        {
            OLMMessageInfo message = new OLMMessageInfo();

            List<ContactInfoData> contactList = new List<ContactInfoData>();
            List<AppointmentInfoData> appointmentList = new List<AppointmentInfoData>();
            List<TaskInfoData> taskList = new List<TaskInfoData>();
            List<NoteInfoData> noteList = new List<NoteInfoData>();

            foreach (var item in node.Elements())
            {
                string nodeName = item.Name.ToString();

                switch (nodeName)
                {
                    // A later email child replaces the MessageInfo of an earlier one;
                    // ParseEmailData catches errors per child, so it returns a partly filled
                    // object rather than throwing.
                    case ("email"):
                        message.messagetype = "email";
                        if (item.HasElements)
                        {
                            try
                            {
                                message.MessageInfo = ParseEmailData(item);
                            }
                            catch (Exception)
                            {

                            }

                        }
                        break;
                    case ("contact"):
                        message.messagetype = "contact";
                        if (item.HasElements)
                        {
                            // If parsing throws, the empty object made here is still added, so
                            // each list holds one entry per child with content; the appointment,
                            // task and note cases below follow the same rule.
                            ContactInfoData contactData = new ContactInfoData();
                            try
                            {
                                contactData = ParseContactData(item);

                            }
                            catch (Exception)
                            {

                            }
                            contactList.Add(contactData);
                        }
                        break;
                    case ("appointment"):
                        message.messagetype = "appointment";
                        if (item.HasElements)
                        {
                            AppointmentInfoData appointmentItem = new AppointmentInfoData();
                            try
                            {
                                appointmentItem = ParseAppointmentData(item);
                            }
                            catch { }
                            appointmentList.Add(appointmentItem);


                        }
                        break;
                    case ("task"):
                        message.messagetype = "task";
                        if (item.HasElements)
                        {
                            TaskInfoData taskItem = new TaskInfoData();
                            try
                            {
                                taskItem = ParseTaskData(item);
                            }
                            catch { }
                            taskList.Add(taskItem);
                        }
                        break;
                    case ("note"):
                        message.messagetype = "note";
                        if (item.HasElements)
                        {
                            NoteInfoData noteItem = new NoteInfoData();
                            try
                            {
                                noteItem = ParseNoteData(item);
                            }
                            catch { }
                            noteList.Add(noteItem);
                        }
                        break;
                    // Any other child name only causes a console write and is otherwise ignored.
                    default:

                        Console.WriteLine("TURNIP");
                        break;
                }
            }
            // The four lists are assigned even when empty, so callers can iterate them without
            // null checks.
            message.ContactInfo = contactList;
            message.appointmentList = appointmentList;
            message.taskList = taskList;
            message.noteList = noteList;
            return message;
        }
    }
}
