// Stand-in for SevenZipSharp's SevenZipExtractor and ArchiveFileInfo, which are not served here.
// An .olm archive is a ZIP, so this reads it with System.IO.Compression.ZipArchive.
namespace SevenZip
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;

    /// <summary>
    /// One entry of the archive; FileName is its path inside the archive.
    /// </summary>
    public struct ArchiveFileInfo
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }

    /// <summary>
    /// Opens a ZIP archive and extracts entries by index or by path, each to the given directory
    /// plus its path inside the archive.
    /// </summary>
    public class SevenZipExtractor : IDisposable
    {
        private readonly ZipArchive archive;

        public SevenZipExtractor(string archivePath)
        {
            archive = new ZipArchive(File.OpenRead(archivePath), ZipArchiveMode.Read);
            ArchiveFileData = new ReadOnlyCollection<ArchiveFileInfo>(archive.Entries.Select((e, i) => new ArchiveFileInfo
            {
                Index = i,
                FileName = e.FullName.TrimEnd('/'),
                IsDirectory = e.FullName.EndsWith("/")
            }).ToList());
        }

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData { get; }

        public void ExtractFiles(string directory, params int[] indexes)
        {
            foreach (int index in indexes)
            {
                Extract(directory, archive.Entries[index]);
            }
        }

        public void ExtractFiles(string directory, params string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                Extract(directory, archive.Entries.First(e => e.FullName == fileName));
            }
        }

        private static void Extract(string directory, ZipArchiveEntry entry)
        {
            string path = Path.Combine(directory, entry.FullName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (!entry.FullName.EndsWith("/"))
            {
                using (Stream source = entry.Open())
                using (FileStream target = File.Create(path))
                {
                    source.CopyTo(target);
                }
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
