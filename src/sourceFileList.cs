/*
 * Describes one source file being processed: its paths, an optional open SevenZip extractor,
 * parsed folder and file lists, and status text; every reference member except Status starts null,
 * so consumers must check before use.
 */
namespace lanroLor
{
    using System.Collections.Generic;

    public class sourceFileList
    {
        public string FilePath { get; set; } = null;
        public string FileName { get; set; } = null;
        public string tempPath { get; set; } = null;
        public string ExtractedOLLPath { get; set; } = null;
        public SevenZip.SevenZipExtractor zipfile { get; set; } = null;
        public List<clsFolderList> FolderList { get; set; } = null;
        public List<OLMFileInfo> olmfileInfo { get; set; } = null;
        public List<OLMFolderInfo> olmfolderInfo { get; set; } = null;
        public bool isFiletoFolderOption { get; set; } = false;
        public string Status { get; set; }
        public string Mailbox { get; set; } = null;
    }
}
