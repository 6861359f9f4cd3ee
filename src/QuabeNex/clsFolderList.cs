/*
 * Groups, for one folder, its Aspose PST folder information, a kind string, the Windows Forms tree
 * node that shows it, and two message lists, all as plain get and set properties.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Aspose.Email.Storage.Pst;

namespace QuabeNex
{
    public class clsFolderList
    {
        FolderInfo m_folderInfo;
        string m_type;
        TreeNode m_node;
        List<dxlfiledataobject> m_list;
        List<clsMessageHeader> m_HeaderList;

        public FolderInfo folderInfo { get { return m_folderInfo; } set { m_folderInfo = value; } }
        public string FolderKind { get { return m_type; } set { m_type = value; } }
        public TreeNode TreeNode { get { return m_node; } set { m_node = value; } }

        /// <summary>
        /// Both lists start as null here, so a caller must assign a list before adding items.
        /// </summary>
        public List<dxlfiledataobject> MessageList { get { return m_list; } set { m_list = value; } }
        public List<clsMessageHeader> MessageHeaderList { get { return m_HeaderList; } set { m_HeaderList = value; } }

    }
}
