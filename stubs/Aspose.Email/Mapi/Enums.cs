// Stand-in for Aspose.Email: the option and format values the program passes to the MAPI items.
namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        Html
    }

    public enum MapiCalendarBusyStatus
    {
        Free,
        Busy
    }

    public enum ContactSaveFormat
    {
        VCard,
        Msg
    }

    public enum TaskSaveFormat
    {
        Msg
    }

    public class MapiConversionOptions
    {
        public static MapiConversionOptions UnicodeFormat { get { return new MapiConversionOptions(); } }
    }
}
