// Stand-in for Aspose.Email: a calendar entry, saved as iCalendar text or as an Outlook .msg
// (MsgKit).
using System;
using System.IO;
using System.Text;

namespace Aspose.Email.Mapi
{
    public class MapiCalendar : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }

        public void Save(string path, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            if (format == Aspose.Email.Calendar.AppointmentSaveFormat.Msg)
            {
                using (FileStream stream = File.Create(path))
                {
                    SaveMsg(stream);
                }
                return;
            }
            StringBuilder ics = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//DXL Converter//EN\r\nBEGIN:VEVENT\r\n");
            ics.Append("UID:" + Guid.NewGuid().ToString() + "\r\n");
            ics.Append("DTSTAMP:" + DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n");
            ics.Append("DTSTART:" + StartDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n");
            ics.Append("DTEND:" + EndDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n");
            ics.Append("SUMMARY:" + MapiContact.Escape(Subject) + "\r\n");
            if (!string.IsNullOrEmpty(Location))
            {
                ics.Append("LOCATION:" + MapiContact.Escape(Location) + "\r\n");
            }
            if (!string.IsNullOrEmpty(Body))
            {
                ics.Append("DESCRIPTION:" + MapiContact.Escape(Body) + "\r\n");
            }
            ics.Append("TRANSP:" + (BusyStatus == MapiCalendarBusyStatus.Free ? "TRANSPARENT" : "OPAQUE") + "\r\n");
            ics.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            File.WriteAllText(path, ics.ToString(), new UTF8Encoding(false));
        }

        internal override void SaveMsg(Stream stream)
        {
            using (MsgKit.Appointment item = new MsgKit.Appointment(NoSender(), Subject))
            {
                item.Location = Location;
                item.MeetingStart = StartDate;
                item.MeetingEnd = EndDate;
                FillMsg(item);
                item.Save(stream);
            }
        }
    }
}
