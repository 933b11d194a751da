/*
 * Pairs a folder path with a running count of the messages saved under it.
 */
namespace lanroLor
{
    using Microsoft.Exchange.WebServices.Data;
    using System.Windows.Forms;

    public class savingLogProgress
    {
        public string folder_path { get; set; } = null;
        public long saved_message_count { get; set; } = 0;
    }
}
