/*
 * These tests run Program.Main end to end. The first builds an archive from the sample folder,
 * captures console output, and checks one summary line per item plus the final count line. The
 * second checks that a missing argument or a missing path gives exit code 1.
 */
namespace lanroLor.Tests
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using Xunit;

    public class ProgramTests
    {
        [Fact]
        public void MainConvertsEveryItemOfAnArchiveMadeFromSample()
        {
            string archive = Path.Combine(Olm.NewFolder(), "sample.olm");
            // Walks four folders up from the test binary directory to reach the sample folder, and
            // zips its contents as the archive root.
            ZipFile.CreateFromDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../sample"), archive);
            // Console.Out is swapped for a StringWriter only around the Main call and is restored
            // right after it.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            int code = Program.Main(new[] { archive, Olm.NewFolder() });
            Console.SetOut(console);

            string text = output.ToString();
            Assert.Equal(0, code);
            // Each line holds the item kind, the entry path, then fields separated by " | ". Dates
            // are concatenated with the current culture's format, so the expected text matches
            // whatever culture Main formats with.
            Assert.Contains("mail Inbox/message_00001.xml: Project kickoff | ann@example.com | bob@example.com | " + new DateTime(2024, 3, 5, 9, 30, 0) + " | agenda.txt" + Environment.NewLine, text);
            // A mail without attachments ends with an empty last field after "| ".
            Assert.Contains("mail Inbox/message_00002.xml: Re: Q&A | bob@example.com | ann@example.com | " + new DateTime(2024, 3, 6, 14, 0, 0) + " | " + Environment.NewLine, text);
            Assert.Contains("contact Contacts/contacts.xml: Carol Diaz | carol@example.com | Diaz Design", text);
            Assert.Contains("appointment Calendar/calendar.xml: Design review | " + new DateTime(2024, 3, 12, 10, 0, 0) + " | " + new DateTime(2024, 3, 12, 11, 30, 0) + " | Room 4 | 2 attendees", text);
            Assert.Contains("task Tasks/tasks.xml: Call Bob | " + new DateTime(2024, 3, 8, 17, 0, 0), text);
            Assert.Contains("note Notes/notes.xml: Guest Wi-Fi", text);
            Assert.Contains("2 mail, 2 contact, 1 appointment, 1 task, 1 note", text);
        }

        [Fact]
        public void MainWithoutArgumentOrWithAMissingPathExitsWithOne()
        {
            Assert.Equal(1, Program.Main(new string[0]));
            Assert.Equal(1, Program.Main(new[] { "/no/such/archive.olm" }));
        }
    }
}
