/*
 * Checks that contact, appointment, task and note items written as OLM XML come out of
 * OLMFileReader as the matching MAPI items with their fields. Each test builds an item's XML with
 * Olm.Item and parses it with Olm.Parse into an OLMMessageInfo. It then calls the reader's Create
 * method for that kind and asserts on the result. In every field tested, XML escapes such as &amp;
 * and &lt; are expected back as plain characters.
 */
namespace lanroLor.Tests
{
    using Aspose.Email.Mapi;
    using System;
    using System.Linq;
    using Xunit;

    public class ItemTests
    {
        /// <summary>
        /// xUnit makes a new ItemTests for each test, so each test gets its own reader and its own
        /// folder from Olm.NewFolder.
        /// </summary>
        readonly OLMFileReader reader = new OLMFileReader { tempPath = Olm.NewFolder() };

        [Fact]
        public void ContactsFileGivesEachContactWithNamesAddressesPhonesAndPlaces()
        {
            // One contact item holds two contacts. The first fills names, mail lists, phones and
            // places, while the second has only a display name, which is all it needs for its name
            // to be read.
            OLMMessageInfo info = Olm.Parse(reader, Olm.Item("contact",
                "<OPFContactCopyDisplayName>Bob &amp; Ann Stone</OPFContactCopyDisplayName><OPFContactCopyFirstName>Bob</OPFContactCopyFirstName><OPFContactCopyLastName>Stone</OPFContactCopyLastName>"
                + "<OPFContactCopyDefaultEmailAddress><contactEmailAddress OPFContactEmailAddressAddress=\"bob@example.com\" OPFContactEmailAddressName=\"Bob &amp; Ann\"/>"
                + "<contactEmailAddress OPFContactEmailAddressAddress=\"second@example.com\"/></OPFContactCopyDefaultEmailAddress>"
                + "<OPFContactCopyEmailAddressList1><contactEmailAddress OPFContactEmailAddressAddress=\"r&amp;d@example.com\"/></OPFContactCopyEmailAddressList1>"
                + "<OPFContactCopyEmailAddressList2><contactEmailAddress OPFContactEmailAddressAddress=\"home@example.com\"/></OPFContactCopyEmailAddressList2>"
                + "<OPFContactCopyBusinessPhone>555 0100</OPFContactCopyBusinessPhone><OPFContactCopyCellPhone>555 0101</OPFContactCopyCellPhone>"
                + "<OPFContactCopyBusinessCity>Porto</OPFContactCopyBusinessCity><OPFContactCopyHomeStreetAddress>1 Rua Nova</OPFContactCopyHomeStreetAddress>",
                "<OPFContactCopyDisplayName>Carol Diaz</OPFContactCopyDisplayName>"));

            Assert.Equal(2, info.ContactInfo.Count);
            MapiContact contact = reader.CreateMapiContact(info.ContactInfo[0]);
            // The &amp; in the XML comes back as &.
            Assert.Equal(new[] { "Bob & Ann Stone", "Bob", "Stone" }, new[] { contact.NameInfo.DisplayName, contact.NameInfo.GivenName, contact.NameInfo.Surname });
            // Email1 takes both the name and the address of the first entry in the default address
            // list.
            Assert.Equal("Bob & Ann", contact.ElectronicAddresses.Email1.DisplayName);
            Assert.Equal(new[] { "bob@example.com", "r&d@example.com", "home@example.com" },
                new[] { contact.ElectronicAddresses.Email1.EmailAddress, contact.ElectronicAddresses.Email2.EmailAddress, contact.ElectronicAddresses.Email3.EmailAddress });
            // BusinessPhone maps to the business number and CellPhone to the mobile number.
            Assert.Equal(new[] { "555 0100", "555 0101" }, new[] { contact.Telephones.BusinessTelephoneNumber, contact.Telephones.MobileTelephoneNumber });
            // Business fields fill WorkAddress and home fields fill HomeAddress.
            Assert.Equal("Porto", contact.PhysicalAddresses.WorkAddress.City);
            Assert.Equal("1 Rua Nova", contact.PhysicalAddresses.HomeAddress.Street);
            Assert.Equal("Carol Diaz", reader.CreateMapiContact(info.ContactInfo[1]).NameInfo.DisplayName);
        }

        [Fact]
        public void AppointmentTakesIcsFirstThenItsOwnFieldsAttendeesAndOrganizer()
        {
            // DTSTART has no Z, so the time is kept as written: 10:00 on 12 March 2024.
            string ics = "BEGIN:VCALENDAR\nBEGIN:VEVENT\nSUMMARY:Café\nLOCATION:Old room\nDTSTART:20240312T100000\nEND:VEVENT\nEND:VCALENDAR";
            OLMMessageInfo info = Olm.Parse(reader, Olm.Item("appointment",
                "<OPFCalendarEventGetStartTimeZoneICSData>" + ics + "</OPFCalendarEventGetStartTimeZoneICSData>"
                + "<OPFCalendarEventCopyLocation>Room 4</OPFCalendarEventCopyLocation><OPFCalendarEventCopyOrganizer>ann@example.com</OPFCalendarEventCopyOrganizer>"
                + "<OPFCalendarEventCopyAttendeeList><appointmentAttendee OPFCalendarAttendeeAddress=\"bob@example.com\" OPFCalendarAttendeeName=\"Bob &amp; Co\" OPFCalendarAttendeeType=\"2\"/>"
                + "<appointmentAttendee OPFCalendarAttendeeAddress=\"carol&amp;co@example.com\" OPFCalendarAttendeeName=\"Carol\"/></OPFCalendarEventCopyAttendeeList>"
                + "<OPFCalendarEventCopyDescription>&lt;b&gt;Agenda&lt;/b&gt;</OPFCalendarEventCopyDescription><OPFCalendarEventCopyDescriptionPlain>Agenda</OPFCalendarEventCopyDescriptionPlain>"));

            MapiCalendar appointment = reader.CreateMapiAppointment(info.appointmentList[0]);

            Assert.Equal("Café", appointment.Subject);
            Assert.Equal(new DateTime(2024, 3, 12, 10, 0, 0), appointment.StartDate);
            // The ICS says Old room, but the item's own location, Room 4, wins, so the item's
            // fields are read after the ICS.
            Assert.Equal("Room 4", appointment.Location);
            // Both attendees become MAPI_TO: the one with type 2 and the one with no type. Their
            // escaped names and addresses come back unescaped.
            Assert.Equal(new[] { "Bob & Co bob@example.com MAPI_TO", "Carol carol&co@example.com MAPI_TO" }, appointment.Attendees.AppointmentRecipients.Select(r => r.DisplayName + " " + r.EmailAddress + " " + r.RecipientType));
            // The organizer is the only entry in Recipients, as MAPI_ORIG; attendees are kept
            // apart in Attendees.
            MapiRecipient organizer = Assert.Single(appointment.Recipients);
            Assert.Equal("ann@example.com " + MapiRecipientType.MAPI_ORIG, organizer.EmailAddress + " " + organizer.RecipientType);
            // The HTML description, unescaped, fills BodyHtml. The plain description is present in
            // the XML, yet Body stays null.
            Assert.Equal("<b>Agenda</b>", appointment.BodyHtml);
            Assert.Null(appointment.Body);
        }

        [Fact]
        public void AppointmentReminderDeltaThatIsNoIntegerKeepsEarlierFieldsAndLosesLaterOnes()
        {
            // ReminderDelta "soon" is not an integer. The end time, which follows the delta in the
            // XML, is kept, while the summary, which precedes it, is lost. So "earlier" and
            // "later" refer to the order in which the reader takes fields, not their order in the
            // XML.
            OLMMessageInfo info = Olm.Parse(reader, Olm.Item("appointment",
                "<OPFCalendarEventCopyDescriptionPlain>Bring A &amp; B</OPFCalendarEventCopyDescriptionPlain><OPFCalendarEventCopySummary>Lost</OPFCalendarEventCopySummary><OPFCalendarEventCopyReminderDelta>soon</OPFCalendarEventCopyReminderDelta>"
                + "<OPFCalendarEventCopyEndTime>2024-03-12T11:00:00</OPFCalendarEventCopyEndTime>"));

            MapiCalendar appointment = reader.CreateMapiAppointment(info.appointmentList[0]);

            Assert.Equal("Bring A & B", appointment.Body);
            Assert.Equal(new DateTime(2024, 3, 12, 11, 0, 0), appointment.EndDate);
            Assert.Null(appointment.Subject);
        }

        [Fact]
        public void TaskKeepsNameAsSubjectNoteAsBodyDueDateAndReminderAsStart()
        {
            // Name gives Subject, Note gives Body and DueDateTime gives DueDate (17:00).
            // ReminderTime is expected in StartDate (09:00).
            OLMMessageInfo info = Olm.Parse(reader, Olm.Item("task",
                "<OPFTaskCopyName>Call Bob</OPFTaskCopyName><OPFTaskCopyNote>Ask about the budget.</OPFTaskCopyNote>"
                + "<OPFTaskCopyDueDateTime>2024-03-08T17:00:00</OPFTaskCopyDueDateTime><OPFTaskCopyReminderTime>2024-03-08T09:00:00</OPFTaskCopyReminderTime>"));

            MapiTask task = reader.CreateMapiTask(info.taskList[0]);

            Assert.Equal("Call Bob", task.Subject);
            Assert.Equal("Ask about the budget.", task.Body);
            Assert.Equal(new DateTime(2024, 3, 8, 17, 0, 0), task.DueDate);
            Assert.Equal(new DateTime(2024, 3, 8, 9, 0, 0), task.StartDate);
        }

        [Fact]
        public void NoteSubjectAndBodyAreRestoredFromTheirEscapedForm()
        {
            // Title and text carry &amp; and &lt;, which are expected back as & and <.
            OLMMessageInfo info = Olm.Parse(reader, Olm.Item("note", "<OPFNoteCopyTitle>Q&amp;A</OPFNoteCopyTitle><OPFNoteCopyText>a &lt; b</OPFNoteCopyText>"));

            MapiNote note = reader.CreateMapiNote(info.noteList[0]);

            Assert.Equal("Q&A", note.Subject);
            Assert.Equal("a < b", note.Body);
        }
    }
}
