// Stand-in for Aspose.Email's MAPI item classes (paid licence, not used here): the message,
// calendar, task and note items, their recipients, and the enums that OLMFileReader names. The
// contact is in MapiContact.cs beside this file.
namespace Aspose.Email.Mapi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aspose.Email.Calendar;

    /// <summary>
    /// Any MAPI item.
    /// </summary>
    public interface IMapiMessageItem
    {
    }

    /// <summary>
    /// What every item has: subject, bodies and recipients.
    /// </summary>
    public class MapiMessageItemBase : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            if (contentType == BodyContentType.Html)
            {
                BodyHtml = content;
            }
            else
            {
                Body = content;
            }
        }
    }

    /// <summary>
    /// A mail item made from a MailMessage; a calendar request view in it makes it a meeting.
    /// </summary>
    public class MapiMessage : MapiMessageItemBase
    {
        private Appointment appointment;

        public string MessageClass { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            MapiMessage mapi = new MapiMessage
            {
                Subject = message.Subject,
                Body = message.Body,
                BodyHtml = message.HtmlBody,
                SenderEmailAddress = message.From?.Address,
                appointment = message.AlternateViews.Select(v => v.Appointment).FirstOrDefault()
            };
            AddRecipients(mapi, message.To, MapiRecipientType.MAPI_TO);
            AddRecipients(mapi, message.CC, MapiRecipientType.MAPI_CC);
            AddRecipients(mapi, message.Bcc, MapiRecipientType.MAPI_BCC);
            mapi.Attachments.AddRange(message.Attachments);
            return mapi;
        }

        private static void AddRecipients(MapiMessage mapi, MailAddressCollection addresses, MapiRecipientType recipientType)
        {
            foreach (MailAddress address in addresses)
            {
                mapi.Recipients.Add(address.Address, address.DisplayName, recipientType);
            }
        }

        /// <summary>
        /// The calendar item of the message's appointment, or else the message itself.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            if (appointment == null)
            {
                return this;
            }
            return new MapiCalendar
            {
                Subject = appointment.Summary,
                Location = appointment.Location,
                Body = appointment.Description,
                StartDate = appointment.StartDate,
                EndDate = appointment.EndDate
            };
        }
    }

    /// <summary>
    /// An appointment; the organizer is a MAPI_ORIG recipient and the attendees are apart.
    /// </summary>
    public class MapiCalendar : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public MapiCalendarAttendees Attendees { get; set; } = new MapiCalendarAttendees();
        public int ReminderDelta { get; set; }
        public string ReminderFileParameter { get; set; }
        public bool ReminderSet { get; set; }
    }

    /// <summary>
    /// The attendees of an appointment.
    /// </summary>
    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; } = new MapiRecipientCollection();
    }

    /// <summary>
    /// A task with its dates.
    /// </summary>
    public class MapiTask : MapiMessageItemBase
    {
        public DateTime ReminderTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
    }

    /// <summary>
    /// A note: a subject and a body.
    /// </summary>
    public class MapiNote : MapiMessageItemBase
    {
    }

    /// <summary>
    /// One recipient of an item.
    /// </summary>
    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    /// <summary>
    /// Recipients in the order added.
    /// </summary>
    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public enum MapiRecipientType
    {
        MAPI_ORIG,
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }

    public enum BodyContentType
    {
        Html,
        PlainText
    }
}
