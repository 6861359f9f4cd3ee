/*
 * Plain data holders for a parsed document and its parts, plus an icon cache. dxlfiledataobject
 * groups a file name, a type string, the key/value node list, attachment lists and body entries.
 * NodeDataValue carries the key, value and type that ExtractBody reads, and it compares type with
 * "multivaluenode". IconListManager loads one icon per file extension into one or two ImageLists
 * and keeps an extension-to-index map in step with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QuabeNex
{
    /// <summary>
    /// Only get/set properties with no checks. Each list stays null until a caller assigns one.
    /// </summary>
    public class dxlfiledataobject
    {
        private string _filename;
        private string _type;
        private List<NodeDataValue> _dxldata;
        private List<AttachmentRef> _attachmentref;
        /// <summary>
        /// Exposed through the Attachments property.
        /// </summary>
        private List<AttachmentFile> _attachement;
        private List<messageBody> _body;

        public string filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        public string doctype
        {
            get { return _type; }
            set { _type = value; }
        }
        public List<NodeDataValue> dxldata
        {
            get { return _dxldata; }
            set { _dxldata = value; }
        }
        public List<AttachmentRef> attachmentref
        {
            get { return _attachmentref; }
            set { _attachmentref = value; }
        }
        public List<AttachmentFile> Attachments
        {
            get { return _attachement; }
            set { _attachement = value; }
        }
        public List<messageBody> Body
        {
            get { return _body; }
            set { _body = value; }
        }
    }




    /// <summary>
    /// Every part of an appointment is kept as a string, with no parsing or checks between the
    /// combined and the split date and time values.
    /// </summary>
    public class AppointmentDT
    {
        private string _StartDateTime;
        private string _EndDateTime;
        private string _StareDate;
        private string _EndDate;
        private string _StartTime;
        private string _EndTime;
        private string _Location;
        private string _EnterSendTo;
        private string _EnterCopyTo;
        private string _EnterBlindCopyTo;
        public string StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }
        public string EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }
        public string StareDate
        {
            get { return _StareDate; }
            set { _StareDate = value; }
        }
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        public string EnterSendTo
        {
            get { return _EnterSendTo; }
            set { _EnterSendTo = value; }
        }
        public string EnterCopyTo
        {
            get { return _EnterCopyTo; }
            set { _EnterCopyTo = value; }
        }
        public string EnterBlindCopyTo
        {
            get { return _EnterBlindCopyTo; }
            set { _EnterBlindCopyTo = value; }
        }
    }


    /// <summary>
    /// Holds one body part as a type string, the body text and an encoding string, all unchecked.
    /// </summary>
    public class messageBody
    {
        private string _type;
        private string _MessageBody;
        private string _encoding;
        public string messagetype { get { return _type; } set { _type = value; } }
        public string MessageBody
        {
            get { return _MessageBody; }
            set { _MessageBody = value; }
        }
        public string encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }
    }
    public class AttachmentRef
    {
    }

    /// <summary>
    /// The filedata getter hands out the stored array itself, so changes a caller makes to it show
    /// through in this object.
    /// </summary>
    public class AttachmentFile
    {
        private string _filname;
        private byte[] _filedata;
        private string _filepath;

        public string filename
        {
            get { return _filname; }
            set { _filname = value; }
        }
        public byte[] filedata
        {
            get { return _filedata; }
            set { _filedata = value; }
        }
        public string filepath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }
    }

    /// <summary>
    /// Public fields with no defaults. ExtractBody lower-cases Key, so a null Key throws there.
    /// </summary>
    public class NodeDataValue
    {
        public string Key;
        public string Value;
        public string type;
    }


    public class IconListManager
    {
        /// <summary>
        /// Maps an upper-cased extension to the image index shared by all lists.
        /// </summary>
        private Hashtable _listimages;
        /// <summary>
        /// Holds one or two ImageList objects. The Count of the first one supplies each new index.
        /// </summary>
        private ArrayList _imagelists;
        /// <summary>
        /// Used only in single-list mode. The two-list constructor leaves it at its default.
        /// </summary>
        private IconReader.IconSize _iconSize;
        /// <summary>
        /// False unless the two-list constructor set it.
        /// </summary>
        private bool UseTwoSizes;

        public IconListManager(System.Windows.Forms.ImageList imageList, IconReader.IconSize iconSize)
        {
            _listimages = new Hashtable();
            _imagelists = new ArrayList();
            _imagelists.Add(imageList);
            _iconSize = iconSize;
        }

        public IconListManager(System.Windows.Forms.ImageList smallImageList, System.Windows.Forms.ImageList largeImageList)
        {
            _listimages = new Hashtable();
            _imagelists = new ArrayList();
            _imagelists.Add(smallImageList);
            _imagelists.Add(largeImageList);
            UseTwoSizes = true;
        }

        private void addImageMap(string extension, int imageIndex)
        {
            // Hashtable.Add throws on a duplicate key, which is why AddFileIcon checks the map
            // before calling this.
            _listimages.Add(extension, imageIndex);
        }

        public int AddFileIcon(string filePath)
        {
            // A missing path throws before any list or map is touched.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("File not found");
            }

            // The extension is whatever follows the last '.'. "C:\a\report.pdf" gives "pdf". A
            // path with no dot gives the whole path, and "C:\d.v2\file" gives "v2\file".
            string[] allparts = filePath.Split('.');
            string extension = (string)allparts.GetValue(allparts.GetUpperBound(0));

            // Keys are upper-cased, so "pdf" and "PDF" share one image.
            if (_listimages.ContainsKey(extension.ToUpper()))
            {
                return (int)_listimages[extension.ToUpper()];
            }

            // The index is read before adding. In two-size mode both lists are appended together,
            // so the index lines up in each as long as they started the same size.
            int imageIndex = ((System.Windows.Forms.ImageList)_imagelists[0]).Images.Count;
            if (UseTwoSizes)
            {
                ((System.Windows.Forms.ImageList)_imagelists[0]).Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Small, false));
                ((System.Windows.Forms.ImageList)_imagelists[1]).Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Large, false));
            }
            else
            {
                ((System.Windows.Forms.ImageList)_imagelists[0]).Images.Add(IconReader.GetFileIcon(filePath, _iconSize, false));
            }
            // Recorded after the image is added, so the index names the new image.
            addImageMap(extension.ToUpper(), imageIndex);

            return imageIndex;
        }

        public void ClearLists()
        {
            // Empties every list and then the map, so later indices start again from 0.
            foreach (ImageList imageList in _imagelists)
            {
                imageList.Images.Clear();
            }
            _listimages.Clear();
        }
    }
}
