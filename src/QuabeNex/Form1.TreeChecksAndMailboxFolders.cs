/*
 * Propagates a folder tree's check state to every descendant node, and resolves a
 * separator-delimited folder path in an Exchange mailbox, creating any missing level.
 * TreeViewAfterCheck brackets the recursive SetChildrenChecked between BeginTreeUpdate and
 * EndTreeUpdate, both invoked through folderTree. InitFolderPathID calls EnsureFolderPath and
 * stores the result in the shared currentFolder field; on any exception it binds the Inbox
 * instead. EnsureFolderPath walks down from the message folder root one name at a time, using
 * exchangeService for each lookup and save.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
namespace QuabeNex
{


    public partial class Form1 : Form
    {

        #region check in only child node

        /// <summary>
        /// This event is used to check the folers checkboxes
        /// Checks Parent  and Child Folder check both on check
        /// and Uncheked both on uncheck
        /// </summary> 
        private void TreeViewAfterCheck(object sender, TreeViewEventArgs e)
        {
            // Invoke runs the call on the thread that owns folderTree, and the Begin and End calls
            // enclose all the node changes below.
            folderTree.Invoke(new MethodInvoker(BeginTreeUpdate));

            if (e.Node.Checked)
            {
                SetChildrenChecked(e.Node, true);

            }
            else
            {

                SetChildrenChecked(e.Node, false);
            }

            folderTree.Invoke(new MethodInvoker(EndTreeUpdate));

        }


        /// <summary>
        /// This function recursively goes throughh each Folder and subfolder 
        /// checking or uncheking the checkboxes on each Folder
        /// </summary> 
        private bool SetChildrenChecked(TreeNode parentnode, bool checkNode)
        {

            // A leaf has no descendants to change.
            if (parentnode.Nodes.Count == 0)
                return false;

            foreach (TreeNode childNode in parentnode.Nodes)
            {
                // Children are set before recursing, so the tree is updated top-down to any depth.
                childNode.Checked = checkNode;

                // Every path through this method returns false, so this early exit never fires and
                // all siblings are visited.
                if (SetChildrenChecked(childNode, checkNode))
                    return true;
            }

            return false;
        }
        #endregion

        
        #region create Folder if not exsits


        /// <summary>
        /// This function create  Folder if not exsits
        /// </summary> 
        private Folder EnsureFolderPath(string folderpath, string foldertype)
        {
            try
            {
                // A path such as "Archive\2020" on Windows yields "Archive" and "2020"; a leading
                // or doubled separator yields empty names, which are skipped below.
                string[] foldernames = folderpath.Split(Path.DirectorySeparatorChar);
                // Maps the incoming type to the folder class given to newly created folders. Any
                // unrecognised value, including an empty string or null, becomes "IPF.Note", so
                // foldertype is never empty after this chain.
                if (foldertype == "IPF.Appointment" || foldertype == "IPF.Appointment.Occurrence" || foldertype == "calendar")
                {
                    foldertype = "IPF.Appointment";
                }
                else if (foldertype == "IPF.Contact" || foldertype == "IPF.Contact.MicrosoftExchangeContactFolderExternal" || foldertype == "address")
                {
                    foldertype = "IPF.Contact";
                }
                else if (foldertype == "IPF.Task" || foldertype == "task")
                {
                    foldertype = "IPF.Task";
                }
                else if (foldertype == "IPF.StickyNote" || foldertype == "IPF.StickyNote.MicrosoftOutlook.StickyNote.Color")
                {
                    foldertype = "IPF.StickyNote";
                }
                else if (foldertype == "IPF.Note.Rules.OofTemplate.Microsoft" || foldertype == "IPF.Note.OutlookHomepage" || foldertype == "IPF.Note.Microsoft.Conversation")
                {
                    foldertype = "IPF.Note.Microsoft.Conversation";
                }
                else
                {
                    foldertype = "IPF.Note";
                }
                // Every resolution starts again from the root of the mailbox's folder hierarchy.
                Folder mailboxFolder = Folder.Bind(exchangeService, WellKnownFolderName.MsgFolderRoot);
                // Traverse through the folder path
                foreach (string foldername in foldernames)
                {
                    if (!string.IsNullOrEmpty(foldername) && exchangeService != null)
                    {
                        try
                        {
                            // Lists the children of the current level only, so each name is
                            // matched one level at a time.
                            FindFoldersResults subfolders = exchangeService.FindFolders(mailboxFolder.Id, new FolderView(int.MaxValue));
                            bool found = false;
                            foreach (Folder subfolder in subfolders)
                            {
                                // The comparison is exact and case-sensitive; if several children
                                // share the name, the last one listed wins because the loop does
                                // not break.
                                if (subfolder.DisplayName == foldername)
                                {
                                    found = true;
                                    mailboxFolder = subfolder;
                                }
                            }

                            if (!found)
                            {
                                if (foldertype == "")
                                {
                                    if (foldername == "Drafts")
                                    {
                                        foldertype = "IPF.Note";
                                    }
                                    else if (foldername == "Conversation History")
                                    {
                                        foldertype = "IPF.Note.Microsoft.Conversation";
                                    }
                                    else if (foldername == "Calendar")
                                    {
                                        foldertype = "IPF.Appointment";
                                    }
                                    else if (foldername == "Contacts")
                                    {
                                        foldertype = "IPF.Contact";
                                    }
                                    else if (foldername == "IPF.StickyNote")
                                    {
                                        foldertype = "IPF.StickyNote";
                                    }
                                    else if (foldername == "Sent Items")
                                    {
                                        foldertype = "IPF.Note";
                                    }
                                    else
                                    {
                                        foldertype = "IPF.Note";
                                    }
                                }
                                // For "Archive\2020" with neither folder present, Archive is saved
                                // under the root, then 2020 under Archive, both with the same
                                // normalised class.
                                Folder newfolder = new Folder(exchangeService);
                                newfolder.DisplayName = foldername;
                                newfolder.FolderClass = foldertype;
                                newfolder.Save(mailboxFolder.Id);
                                // The new folder becomes the parent of the next name in the path.
                                mailboxFolder = newfolder;
                            }
                        }
                        catch (Exception)
                        {
                            // A level that cannot be listed or saved ends the walk, so no later
                            // name is created in the wrong place.
                            throw;
                        }
                    }
                }
                // Returns the deepest folder reached, or the root itself when the path contains no
                // non-empty names.
                return mailboxFolder;
            }
            catch (Exception)
            {
                // Any failure, such as the root bind, reaches the caller, which falls back to the
                // Inbox.
                throw;

            }
        }

        /// <summary>
        /// This function create  Folder if not exsits
        /// </summary> 
        public Folder InitFolderPathID(string folderpath, string folderType)
        {
            Folder destinationFolder = null;

            try
            {
                destinationFolder = EnsureFolderPath(folderpath, folderType);
                // currentFolder is replaced on every call, whether or not the path resolved.
                currentFolder = destinationFolder;
                return destinationFolder;

            }
            catch (Exception)
            {
                // Falls back to the Inbox on any failure; if this bind also throws, the exception
                // reaches the caller.
                destinationFolder = Folder.Bind(exchangeService, WellKnownFolderName.Inbox);
                currentFolder = destinationFolder;
                return destinationFolder;
            }
        }
        #endregion
    }
}
