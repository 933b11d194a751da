namespace lanroLor
{
    /// <summary>
    /// Login methods for mail protocol sign-in, in the names the protocols use.
    /// </summary>
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5
    } ;

    /// <summary>
    /// Explicit values keep the numbers fixed, so stored or compared numbers keep their meaning
    /// when members are added.
    /// </summary>
    public enum ContentDisposition_enum
    {
        Attachment = 0,

        Inline = 1,

        NotSpecified = 30,

        Unknown = 40
    }
}
