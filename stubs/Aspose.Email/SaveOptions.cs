// Stand-in for Aspose.Email: the file formats MapiMessage.Save writes.
namespace Aspose.Email
{
    public enum MailMessageSaveType
    {
        EmlFormat,
        MsgFormat,
        HtmlFormat,
        EmlxFormat
    }

    public class SaveOptions
    {
        internal MailMessageSaveType SaveType;

        public static SaveOptions DefaultEml { get { return CreateSaveOptions(MailMessageSaveType.EmlFormat); } }
        public static SaveOptions DefaultMsg { get { return CreateSaveOptions(MailMessageSaveType.MsgFormat); } }
        public static SaveOptions DefaultHtml { get { return CreateSaveOptions(MailMessageSaveType.HtmlFormat); } }

        public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
        {
            return new SaveOptions { SaveType = saveType };
        }
    }
}
