// Stand-in for Aspose.Email's mail classes (paid licence, not used here): MailMessage, Attachment,
// AlternateView, MailAddress and MailAddressCollection, with the members that OLMFileReader calls
// and the read side that the start shows. MimeKit parses the message files.
namespace Aspose.Email
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MimeKit;

    /// <summary>
    /// A mail message: addresses, subject, date, bodies, attachments and alternate views.
    /// </summary>
    public class MailMessage
    {
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; set; } = new MailAddressCollection();
        public MailAddressCollection CC { get; set; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        public List<AlternateView> AlternateViews { get; } = new List<AlternateView>();

        public void AddAlternateView(AlternateView view)
        {
            AlternateViews.Add(view);
        }

        /// <summary>
        /// Reads an EML file. A mailbox whose address MailAddress refuses is left out.
        /// </summary>
        public static MailMessage Load(string emlPath)
        {
            MimeMessage mime = MimeMessage.Load(emlPath);
            return new MailMessage
            {
                From = Addresses(mime.From).FirstOrDefault(),
                To = Addresses(mime.To),
                CC = Addresses(mime.Cc),
                Bcc = Addresses(mime.Bcc),
                Subject = mime.Subject,
                Date = mime.Date.DateTime,
                Body = mime.TextBody,
                HtmlBody = mime.HtmlBody
            };
        }

        private static MailAddressCollection Addresses(InternetAddressList list)
        {
            MailAddressCollection addresses = new MailAddressCollection();
            foreach (MimeKit.MailboxAddress mailbox in list.Mailboxes)
            {
                try
                {
                    addresses.Add(new MailAddress(mailbox.Address, mailbox.Name));
                }
                catch (Exception)
                {
                }
            }
            return addresses;
        }
    }

    /// <summary>
    /// A file attached under a name; its bytes are read when it is made.
    /// </summary>
    public class Attachment
    {
        public Attachment(string fileName, string name)
        {
            Name = name;
            Content = File.ReadAllBytes(fileName);
        }

        public string Name { get; }
        public byte[] Content { get; }
    }

    /// <summary>
    /// Another view of a message's content; here, a calendar request.
    /// </summary>
    public class AlternateView
    {
        internal AlternateView(Calendar.Appointment appointment)
        {
            Appointment = appointment;
        }

        internal Calendar.Appointment Appointment { get; }
    }

    /// <summary>
    /// A mail address with a display name. The constructor throws on an address that is not a
    /// valid mail address.
    /// </summary>
    public class MailAddress
    {
        public MailAddress(string address, string displayName)
        {
            Address = new System.Net.Mail.MailAddress(address).Address;
            DisplayName = displayName;
        }

        public string Address { get; }
        public string DisplayName { get; }
    }

    /// <summary>
    /// Mail addresses in the order added.
    /// </summary>
    public class MailAddressCollection : List<MailAddress>
    {
    }
}
