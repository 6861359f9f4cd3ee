// Stand-in for Aspose.Email: a task item, saved as an Outlook .msg (MsgKit).
using System;
using System.IO;

namespace Aspose.Email.Mapi
{
    public class MapiTask : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }

        public void Save(string path, TaskSaveFormat format)
        {
            using (FileStream stream = File.Create(path))
            {
                SaveMsg(stream);
            }
        }

        internal override void SaveMsg(Stream stream)
        {
            using (MsgKit.Task item = new MsgKit.Task(NoSender(), Subject))
            {
                if (StartDate != DateTime.MinValue)
                {
                    item.StartDate = StartDate;
                }
                if (DueDate != DateTime.MinValue)
                {
                    item.DueDate = DueDate;
                }
                FillMsg(item);
                item.Save(stream);
            }
        }
    }
}
