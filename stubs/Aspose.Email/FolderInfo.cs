// Stand-in for Aspose.Email's PST folder class (paid licence, not used here). clsFolderList only
// holds one; nothing reads it.
namespace Aspose.Email.Storage.Pst
{
    /// <summary>
    /// A mailbox folder; empty, as nothing reads it.
    /// </summary>
    public class FolderInfo
    {
    }
}
