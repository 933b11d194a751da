namespace lanroLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MimeKit;

    /// <summary>
    /// A message of one entity that is written to an RFC 5322 file with its address headers, date,
    /// subject and an empty text body. MimeKit does the encoding.
    /// </summary>
    public class Mime
    {
        public MimeEntity MainEntity { get; } = new MimeEntity();

        /// <summary>
        /// Writes the message to path. The Date and Subject headers are written only when set.
        /// </summary>
        public void ToFile(string path)
        {
            MimeMessage message = new MimeMessage();
            message.From.AddRange(ToMimeKit(MainEntity.From));
            message.To.AddRange(ToMimeKit(MainEntity.To));
            message.Cc.AddRange(ToMimeKit(MainEntity.Cc));
            message.Bcc.AddRange(ToMimeKit(MainEntity.Bcc));
            message.Headers.Remove(HeaderId.Date);
            if (MainEntity.Date != default(DateTime))
            {
                message.Date = MainEntity.Date;
            }
            if (MainEntity.Subject != null)
            {
                message.Subject = MainEntity.Subject;
            }
            message.Body = new TextPart("plain") { Text = "" };
            message.WriteTo(path);
        }

        private static IEnumerable<InternetAddress> ToMimeKit(AddressList list)
        {
            return list.Select(a => new MimeKit.MailboxAddress(a.DisplayName, a.EmailAddress));
        }
    }

    /// <summary>
    /// The headers of the message's main entity; Date stays default until it is set.
    /// </summary>
    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
    }

    /// <summary>
    /// The mailboxes of one address header, in the order added.
    /// </summary>
    public class AddressList : List<MailboxAddress>
    {
    }

    /// <summary>
    /// One mailbox: a display name and an address.
    /// </summary>
    public class MailboxAddress
    {
        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; }
        public string EmailAddress { get; }
    }
}
