/*
 * Holds one listed item's header fields as plain strings and flags, plus four optional detail
 * objects for contact, appointment, task or note data that stay null unless a caller fills them.
 */
namespace lanroLor
{
    using Microsoft.Exchange.WebServices.Data;
    using System;

    public class clsMessageHeader
    {
        public int no { get; set; } = 0;
        public string szTYPE { get; set; }
        public string cPath { get; set; }
        public Boolean Att { get; set; } = false;
        public Boolean Mail { get; set; } = false;
        public string szFrom { get; set; }
        public string szTo { get; set; }
        public string szCc { get; set; }
        public string szSubject { get; set; }
        /// <summary>
        /// szDate is kept as a string, so no date parsing or checking happens in this class.
        /// </summary>
        public string szDate { get; set; }
        public Boolean isRead { get; set; } = false;
        // for olm mbox
        public SevenZip.ArchiveFileInfo entry { get; set; }
        public ContactInfoData contactInfoData { get; set; } = null;
        public AppointmentInfoData appointmentInfoData { get; set; } = null;
        public TaskInfoData taskInfoData { get; set; } = null;
        public NoteInfoData noteInfoData { get; set; } = null;
    }
}
