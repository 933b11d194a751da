/*
 * Takes one path from the command line: a file is opened as an archive and each entry ending in
 * .xml is converted, while a folder has each .xml file in its whole tree converted.
 * OLMFileReader.ExtractOLMMessageNew parses each file, and Convert turns the result into MAPI
 * items, printing one line per item and bumping a per-kind tally that Main prints last. The
 * archive extractor is shared by the source and the reader, and stays open until Main's using
 * block ends.
 */
namespace lanroLor
{
    using Aspose.Email.Mapi;
    using SevenZip;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The start: converts every item file of an .olm archive or of an extracted folder into MAPI
    /// items and prints one line for each item made, then the count of each kind.
    /// </summary>
    static class Program
    {
        internal static int Main(string[] args)
        {
            // Returns exit code 1 when there is no argument or when the path is neither a file nor
            // a folder; the message tells which of the two it was.
            if (args.Length == 0 || !(File.Exists(args[0]) || Directory.Exists(args[0])))
            {
                Console.Error.WriteLine(args.Length == 0 ? "usage: lanroLor <file.olm | extracted folder> [temp folder]" : "not found: " + args[0]);
                return 1;
            }

            // The second argument, if given, is the temp folder. Otherwise a random name under the
            // system temp path is used, and Path.Combine only builds that path without creating a
            // folder.
            sourceFileList source = new sourceFileList
            {
                FilePath = Path.GetFullPath(args[0]),
                FileName = Path.GetFileName(args[0]),
                tempPath = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())
            };
            OLMFileReader reader = new OLMFileReader { tempPath = source.tempPath };
            // Every kind Print is called with is preloaded at zero, because the ++ in Print throws
            // KeyNotFoundException on a missing key. A new kind must be added here too; the
            // preload also makes kinds with no items print as 0.
            Dictionary<string, int> counts = new Dictionary<string, int> { { "mail", 0 }, { "contact", 0 }, { "appointment", 0 }, { "task", 0 }, { "note", 0 } };

            // File.Exists is checked first, so an existing file takes the archive branch and
            // anything else that passed the check above is a folder.
            if (File.Exists(source.FilePath))
            {
                OpenArchive(source, reader);
                // Disposing here closes the archive for both the source and the reader, since they
                // hold the same extractor.
                using (source.zipfile)
                {
                    // Only entries whose name ends in .xml are parsed. The entry's path inside the
                    // archive is both the name handed to the reader and the file shown in the
                    // printed line.
                    foreach (OLMFileInfo file in source.olmfileInfo.Where(f => IsItemFile(f.FileName)))
                    {
                        Convert(reader, reader.ExtractOLMMessageNew(source.zipfile, file.entry, file.entry.FileName), file.FullFilePath, counts);
                    }
                }
            }
            else
            {
                // The listing is recursive: every file at any depth is either an item (.xml) or
                // goes to the single attachment list built below.
                string[] files = Directory.GetFiles(source.FilePath, "*", SearchOption.AllDirectories);
                reader.szFastConversion = true;
                // This is all set on the reader before the loop, so it is in place for every
                // ExtractOLMMessageNew call. The non-.xml files of the whole tree form one
                // attachment list for one folder at the root.
                reader._olm_Current_selected_Folder = new OLMFolderInfo { FolderPath = source.FilePath, attachment_fileList = files.Where(f => !IsItemFile(f)).ToList() };
                source.olmfolderInfo = new List<OLMFolderInfo> { reader._olm_Current_selected_Folder };
                foreach (string file in files.Where(IsItemFile))
                {
                    Convert(reader, reader.ExtractOLMMessageNew(file, true), file, counts);
                }
            }

            // Each kind prints as its count then its name, such as 2 mail or 0 note, joined by
            // commas.
            Console.WriteLine(string.Join(", ", counts.Select(c => c.Value + " " + c.Key)));
            return 0;
        }

        /// <summary>
        /// Opens the archive at source.FilePath and hands it, with one OLMFileInfo for each file
        /// entry, to the reader.
        /// </summary>
        internal static void OpenArchive(sourceFileList source, OLMFileReader reader)
        {
            // The extractor is opened but not disposed here; the caller owns it, as Main's using
            // block does.
            source.zipfile = new SevenZipExtractor(source.FilePath);
            // Directory entries are dropped, so each OLMFileInfo is a file. For an entry
            // a/b/c.xml, FolderPath is a/b as Path.GetDirectoryName returns it, FullFilePath is
            // a/b/c.xml and FileName is c.xml.
            source.olmfileInfo = source.zipfile.ArchiveFileData.Where(e => !e.IsDirectory).Select(e => new OLMFileInfo
            {
                FolderPath = Path.GetDirectoryName(e.FileName),
                FullFilePath = e.FileName,
                FileName = Path.GetFileName(e.FileName),
                entry = e
            }).ToList();
            // The reader is given the same extractor and list objects, not copies.
            reader.zipfile = source.zipfile;
            reader.olmfileInfo = source.olmfileInfo;
        }

        static bool IsItemFile(string path)
        {
            // The check is case-insensitive, so c.XML counts. Main's folder branch also uses its
            // negation to pick attachment files.
            return path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts the items of one parsed file by their kind and prints a line for each.
        /// </summary>
        static void Convert(OLMFileReader reader, OLMMessageInfo info, string file, Dictionary<string, int> counts)
        {
            // A messagetype other than these five strings matches no case, so nothing is printed
            // or counted for that file.
            switch (info.messagetype)
            {
                case "email":
                    // A file gives one mail item. Only its MAPI_TO recipients go into the line; CC
                    // and BCC are left out.
                    MapiMessage mail = reader.CreateMapiMessage(info);
                    Print(counts, "mail", file, mail.Subject, mail.SenderEmailAddress,
                        string.Join(", ", mail.Recipients.Where(r => r.RecipientType == MapiRecipientType.MAPI_TO).Select(r => r.EmailAddress)),
                        mail.DeliveryTime, string.Join(", ", mail.Attachments.Select(a => a.Name)));
                    break;
                case "contact":
                    // Contacts, appointments, tasks and notes come as lists, so one file can give
                    // several items, each printed and counted.
                    foreach (MapiContact contact in info.ContactInfo.Select(reader.CreateMapiContact))
                    {
                        Print(counts, "contact", file, contact.NameInfo.DisplayName, contact.ElectronicAddresses.Email1.EmailAddress, contact.ProfessionalInfo.CompanyName);
                    }
                    break;
                case "appointment":
                    foreach (MapiCalendar appointment in info.appointmentList.Select(reader.CreateMapiAppointment))
                    {
                        Print(counts, "appointment", file, appointment.Subject, appointment.StartDate, appointment.EndDate, appointment.Location, appointment.Attendees.AppointmentRecipients.Count + " attendees");
                    }
                    break;
                case "task":
                    foreach (MapiTask task in info.taskList.Select(reader.CreateMapiTask))
                    {
                        Print(counts, "task", file, task.Subject, task.DueDate);
                    }
                    break;
                case "note":
                    foreach (MapiNote note in info.noteList.Select(reader.CreateMapiNote))
                    {
                        Print(counts, "note", file, note.Subject);
                    }
                    break;
            }
        }

        static void Print(Dictionary<string, int> counts, string kind, string file, params object[] values)
        {
            // The tally is bumped before the line is written. For example, Print(counts, "note",
            // "n.xml", "Q&A") adds 1 to note and prints: note n.xml: Q&A.
            counts[kind]++;
            Console.WriteLine(kind + " " + file + ": " + string.Join(" | ", values));
        }
    }
}
