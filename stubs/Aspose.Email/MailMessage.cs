// Stand-in for Aspose.Email: a MIME message read from an .eml file, parsed by MimeKit.
namespace Aspose.Email
{
    public class MailMessage
    {
        internal MimeKit.MimeMessage Message;

        public static MailMessage Load(string path)
        {
            return new MailMessage { Message = MimeKit.MimeMessage.Load(path) };
        }
    }
}
