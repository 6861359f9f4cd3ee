// Stand-in for Aspose.Email: the formats MapiCalendar.Save writes.
namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics,
        Msg
    }
}
