// Stand-in for Aspose.Email's PST store. No served package writes the PST format, so this keeps a
// tree of folders and items and writes it to the .pst path as a plain container: a zip archive
// with one directory per folder (its container class in a ".class" entry) and one .msg per item.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Outbox = 0,
        Calendar = 4,
        Inbox = 5,
        Contacts = 7
    }

    public class MessageStore
    {
        internal string DisplayName = "";

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;

        private PersonalStorage(string path)
        {
            this.path = path;
            RootFolder = new FolderInfo(null, "", "");
        }

        public MessageStore Store { get; } = new MessageStore();
        public FolderInfo RootFolder { get; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            PersonalStorage storage = new PersonalStorage(path);
            storage.Write();
            return storage;
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            PersonalStorage storage = new PersonalStorage(path);
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.FullName == ".store")
                    {
                        storage.Store.DisplayName = ReadText(entry);
                        continue;
                    }
                    string[] names = entry.FullName.Split('/');
                    FolderInfo folder = storage.RootFolder;
                    for (int i = 0; i < names.Length - 1; i++)
                    {
                        folder = folder.Find(names[i]) ?? folder.AddSubFolder(names[i]);
                    }
                    if (names[names.Length - 1] == ".class")
                    {
                        folder.ContainerClass = ReadText(entry);
                    }
                    else if (names[names.Length - 1] != "")
                    {
                        using (MemoryStream data = new MemoryStream())
                        {
                            entry.Open().CopyTo(data);
                            folder.Items.Add(data.ToArray());
                        }
                    }
                }
            }
            return storage;
        }

        private static string ReadText(ZipArchiveEntry entry)
        {
            using (StreamReader reader = new StreamReader(entry.Open(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType)
        {
            if (RootFolder.Find(name) != null)
            {
                throw new InvalidOperationException("Folder " + name + " exists already.");
            }
            return RootFolder.AddSubFolder(name, folderType == StandardIpmFolder.Calendar ? "IPF.Appointment" : folderType == StandardIpmFolder.Contacts ? "IPF.Contact" : "IPF.Note");
        }

        private void Write()
        {
            using (FileStream stream = File.Create(path))
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                WriteEntry(archive, ".store", Encoding.UTF8.GetBytes(Store.DisplayName));
                RootFolder.WriteTo(archive, "");
            }
        }

        internal static void WriteEntry(ZipArchive archive, string name, byte[] data)
        {
            using (Stream entry = archive.CreateEntry(name).Open())
            {
                entry.Write(data, 0, data.Length);
            }
        }

        public void Dispose()
        {
            Write();
        }
    }

    public class FolderInfo
    {
        private readonly FolderInfo parent;
        private readonly List<FolderInfo> subFolders = new List<FolderInfo>();
        internal readonly List<byte[]> Items = new List<byte[]>();
        internal string ContainerClass;

        internal FolderInfo(FolderInfo parent, string displayName, string containerClass)
        {
            this.parent = parent;
            DisplayName = displayName;
            ContainerClass = containerClass;
        }

        public string DisplayName { get; }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return subFolders.ToArray();
        }

        internal FolderInfo Find(string name)
        {
            return subFolders.Find(folder => folder.DisplayName == name);
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\' }) >= 0)
            {
                throw new ArgumentException("Not a folder name: '" + name + "'.");
            }
            FolderInfo folder = new FolderInfo(this, name, containerClass);
            subFolders.Add(folder);
            return folder;
        }

        public string RetrieveFullPath()
        {
            return parent == null ? "" : parent.RetrieveFullPath() + "\\" + DisplayName;
        }

        public void AddMessage(MapiMessage message)
        {
            AddMapiMessageItem(message);
        }

        public void AddMapiMessageItem(MapiMessageItemBase item)
        {
            using (MemoryStream data = new MemoryStream())
            {
                item.SaveMsg(data);
                Items.Add(data.ToArray());
            }
        }

        internal void WriteTo(ZipArchive archive, string path)
        {
            if (parent != null)
            {
                archive.CreateEntry(path);
                PersonalStorage.WriteEntry(archive, path + ".class", Encoding.UTF8.GetBytes(ContainerClass ?? ""));
            }
            for (int i = 0; i < Items.Count; i++)
            {
                PersonalStorage.WriteEntry(archive, path + (i + 1) + ".msg", Items[i]);
            }
            foreach (FolderInfo folder in subFolders)
            {
                folder.WriteTo(archive, path + folder.DisplayName + "/");
            }
        }
    }
}
