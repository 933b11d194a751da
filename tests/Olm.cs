namespace lanroLor.Tests
{
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    /// <summary>
    /// Makes item files, archives and readers for the tests, opened as the program opens them.
    /// </summary>
    static class Olm
    {
        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// An item file whose root holds one element of the given kind for each text of children.
        /// </summary>
        public static string Item(string kind, params string[] children)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><items><" + kind + ">" + string.Join("</" + kind + "><" + kind + ">", children) + "</" + kind + "></items>";
        }

        /// <summary>
        /// Writes a ZIP of the given path and text pairs and opens it with Program.OpenArchive.
        /// </summary>
        public static OLMFileReader OpenArchive(params string[] pathsAndTexts)
        {
            string folder = NewFolder();
            string zip = Path.Combine(folder, "test.olm");
            using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            {
                for (int i = 0; i < pathsAndTexts.Length; i += 2)
                {
                    using (StreamWriter writer = new StreamWriter(archive.CreateEntry(pathsAndTexts[i]).Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(pathsAndTexts[i + 1]);
                    }
                }
            }
            OLMFileReader reader = new OLMFileReader { tempPath = Path.Combine(folder, "temp") };
            Program.OpenArchive(new sourceFileList { FilePath = zip }, reader);
            return reader;
        }

        /// <summary>
        /// Parses one item file from a folder, as the program does in folder mode.
        /// </summary>
        public static OLMMessageInfo Parse(OLMFileReader reader, string xml)
        {
            string path = Path.Combine(NewFolder(), "item.xml");
            File.WriteAllText(path, xml);
            return reader.ExtractOLMMessageNew(path, true);
        }
    }
}
