using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
namespace QuabeNex
{
    /// <summary>
    /// Attachment and Inline match the usual 0 and 1 placement values. NotSpecified and Unknown sit
    /// at 30 and 40, apart from them, so either can be told from a real disposition by value alone.
    /// Code that stores or compares these numbers depends on them, so they should not be
    /// renumbered.
    /// </summary>
    public enum ContentDisposition_enum
    {
        // Summary:
        //     attachment - This value indicates that the Body Part is used as an attachment,
        //     and is to be saved separately from the original body.
        Attachment = 0,
        //
        // Summary:
        //     inline - This value indicates that the Body Part is to be presented as part
        //     of the original body unless directed to do otherwise.
        Inline = 1,
        //
        // Summary:
        //     No specified
        NotSpecified = 30,
        //
        // Summary:
        //     Unknown ContentDisposition. We are using our custom value for unknown ContentDisposition
        Unknown = 40
    }
    /// <summary>
    /// Members take implicit values 0 to 4 in declaration order. Inserting or reordering members
    /// changes every later value, which breaks any stored or compared numbers.
    /// </summary>
    public enum AuthType
    {
        // Summary:
        //     The unencrypted password in plain text
        Plain,
        //
        // Summary:
        //     The optimized encrypted password
        APOP,
        //
        // Summary:
        //     The username and password in plain text based
        LOGIN,
        //
        // Summary:
        //     The challenge/response - a 128 bit keys HMAC
        CRAM_MD5,
        //
        // Summary:
        //     The HTTP digest authentication
        DIGEST_MD5
    }
}
namespace QuabeNex
{
    /// <summary>
    /// Media types a MimeEntity can carry. NotSpecified is written as text/plain, the MIME default.
    /// </summary>
    public enum MediaType_enum
    {
        NotSpecified = 0,
        Text_plain,
        Text_html,
        Application_octet_stream,
        Multipart_mixed
    }
    /// <summary>
    /// Transfer encodings a MimeEntity can carry. NotSpecified writes the data as it is.
    /// </summary>
    public enum ContentTransferEncoding_enum
    {
        NotSpecified = 0,
        QuotedPrintable,
        Base64
    }
}
