// Stand-in for the ObjectListView library (BrightIdeasSoftware): a ListView whose rows are model
// objects. Each row shows, in each column, the property of its object that the column's
// AspectName names, and the image that the first column with an ImageGetter gives for it.
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }

        internal string GetAspectText(object rowObject)
        {
            if (string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            PropertyInfo property = rowObject.GetType().GetProperty(AspectName);
            object value = property == null ? null : property.GetValue(rowObject, null);
            return value == null ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView
    {
        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag; }
        }

        public void AddObject(object modelObject)
        {
            ListViewItem item = new ListViewItem { Tag = modelObject };
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetAspectText(modelObject);
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
                if (column != null && column.ImageGetter != null && item.ImageIndex < 0 && item.ImageKey == "")
                {
                    object image = column.ImageGetter(modelObject);
                    if (image is string)
                    {
                        item.ImageKey = (string)image;
                    }
                    else if (image is int)
                    {
                        item.ImageIndex = (int)image;
                    }
                }
            }
            Items.Add(item);
        }

        public void AddObjects(ICollection modelObjects)
        {
            BeginUpdate();
            foreach (object modelObject in modelObjects)
            {
                AddObject(modelObject);
            }
            EndUpdate();
        }

        public void ClearObjects()
        {
            Items.Clear();
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
