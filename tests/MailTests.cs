/*
 * These tests check how the OLM reader turns item XML into parsed message info and a MapiMessage.
 * The XML comes either from a ZIP archive opened through Olm.OpenArchive or from a loose item file
 * parsed through Olm.Parse. Each test builds its input with the Olm helpers, runs
 * ExtractOLMMessageNew or ExtractOLMMessage, and then asserts on the parsed info, the converted
 * mail or the temp folder.
 */
namespace lanroLor.Tests
{
    using Aspose.Email.Mapi;
    using SevenZip;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Xunit;

    public class MailTests
    {
        static string Addresses(string element, string address)
        {
            return "<" + element + "><emailAddress OPFContactEmailAddressAddress=\"" + address + "\" OPFContactEmailAddressName=\"N &amp; M\"/></" + element + ">";
        }

        /// <summary>
        /// Takes entry 0 of the archive, which is the item file because the tests pass it as the
        /// first path and text pair.
        /// </summary>
        static MapiMessage Convert(OLMFileReader reader)
        {
            ArchiveFileInfo entry = reader.zipfile.ArchiveFileData[0];
            return reader.CreateMapiMessage(reader.ExtractOLMMessageNew(reader.zipfile, entry, entry.FileName));
        }

        [Fact]
        public void MailFromArchiveKeepsHeadersHtmlBodyAndTheAttachmentFoundInIt()
        {
            // The subject holds a form-feed control character, which the test expects to come out
            // as a space. The second attachment names a URL that has no archive entry.
            OLMFileReader reader = Olm.OpenArchive("Inbox/m1.xml", Olm.Item("email",
                "<OPFMessageCopySubject>Q&amp;A\u000Cday</OPFMessageCopySubject>"
                + Addresses("OPFMessageCopyFromAddresses", "ann@example.com")
                + Addresses("OPFMessageCopyToAddresses", "b&amp;b@example.com")
                + Addresses("OPFMessageCopyCCAddresses", "carol@example.com")
                + "<OPFMessageGetHasHTML>1E0</OPFMessageGetHasHTML><OPFMessageCopyHTMLBody>&lt;p&gt;Hi&lt;/p&gt;</OPFMessageCopyHTMLBody><OPFMessageCopyBody>Hi</OPFMessageCopyBody>"
                + "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"R&amp;D.txt\" OPFAttachmentURL=\"Files/a.txt\"/>"
                + "<messageAttachment OPFAttachmentName=\"gone.pdf\" OPFAttachmentURL=\"Files/gone.pdf\"/></OPFMessageCopyAttachmentList>"),
                "Files/a.txt", "attached text");
            ArchiveFileInfo entry = reader.zipfile.ArchiveFileData[0];
            OLMMessageInfo message = reader.ExtractOLMMessageNew(reader.zipfile, entry, entry.FileName);

            MapiMessage mail = reader.CreateMapiMessage(message);

            Assert.Equal("Q&A day", mail.Subject);
            Assert.Equal("ann@example.com", mail.SenderEmailAddress);
            // The From list becomes the sender, while the To and CC lists become recipients in
            // that order, each carrying its own MAPI type.
            Assert.Equal(new[] { "N & M b&b@example.com MAPI_TO", "N & M carol@example.com MAPI_CC" }, mail.Recipients.Select(r => r.DisplayName + " " + r.EmailAddress + " " + r.RecipientType));
            Assert.Equal("<p>Hi</p>", mail.BodyHtml);
            // The parsed info keeps both attachments with their unescaped names, but the mail gets
            // only the one whose file exists in the archive.
            Assert.Equal("R&D.txt", message.MessageInfo.EmailAttachments[0].attachmentName);
            Assert.Equal("R&D.txt", Assert.Single(mail.Attachments).Name);
            Assert.Equal("attached text", Encoding.UTF8.GetString(mail.Attachments[0].Content));
        }

        [Fact]
        public void AttachmentNameThatWouldLeaveTempPathIsSkipped()
        {
            // The attachment name "../escape.txt" would resolve to a path one level above
            // tempPath.
            OLMFileReader reader = Olm.OpenArchive("Inbox/m1.xml", Olm.Item("email",
                "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"../escape.txt\" OPFAttachmentURL=\"Files/a.txt\"/></OPFMessageCopyAttachmentList>"),
                "Files/a.txt", "x");

            MapiMessage mail = Convert(reader);

            Assert.Empty(mail.Attachments);
            // Checks that nothing was written to the parent folder, not just that the attachment
            // was left out of the mail.
            Assert.False(File.Exists(Path.Combine(reader.tempPath, "..", "escape.txt")));
        }

        [Fact]
        public void ItemFileFromFolderFindsItsAttachmentByLastPathSegment()
        {
            // The file name differs from the URL's last segment "agenda.txt" only in case and
            // folder, so the match is expected to ignore both.
            string attachment = Path.Combine(Olm.NewFolder(), "Agenda.TXT");
            File.WriteAllText(attachment, "x");
            // Sets up a reader for folder mode: attachments come from the current folder's file
            // list rather than from an archive.
            OLMFileReader reader = new OLMFileReader
            {
                tempPath = Olm.NewFolder(),
                szFastConversion = true,
                _olm_Current_selected_Folder = new OLMFolderInfo { attachment_fileList = new List<string> { attachment } }
            };

            OLMMessageInfo message = Olm.Parse(reader, Olm.Item("email",
                "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"Agenda &amp; notes.txt\" OPFAttachmentURL=\"Elsewhere/agenda.txt\"/></OPFMessageCopyAttachmentList>"));

            Assert.Equal(attachment, message.MessageInfo.EmailAttachments[0].FullPath);
            Assert.Equal("Agenda & notes.txt", message.MessageInfo.EmailAttachments[0].attachmentName);
        }

        [Fact]
        public void ExtractOLMMessageReadsAnEntryAlreadyExtractedUnderTempPath()
        {
            OLMFileReader reader = Olm.OpenArchive("Inbox/m1.xml", Olm.Item("email", "<OPFMessageCopySubject>Hello</OPFMessageCopySubject><OPFMessageCopyDisplayTo>Sales &amp; Ops</OPFMessageCopyDisplayTo>"));
            ArchiveFileInfo entry = reader.zipfile.ArchiveFileData[0];
            // ExtractOLMMessage expects the entry to be already extracted under tempPath, so it is
            // extracted here first.
            reader.zipfile.ExtractFiles(reader.tempPath, entry.FileName);

            OLMMessageInfo message = reader.ExtractOLMMessage(entry);

            Assert.Equal("email", message.messagetype);
            Assert.Equal("Hello", message.MessageInfo.Subject);
            // When no address list is present, DisplayTo becomes a single To address whose name is
            // the unescaped text.
            Assert.Equal("Sales & Ops", Assert.Single(message.MessageInfo.ToEmailAddress).Name);
        }
    }
}
