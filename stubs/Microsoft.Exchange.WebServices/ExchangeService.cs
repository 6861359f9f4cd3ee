// Stand-in for the EWS Managed API client. The Exchange / Office 365 server can't be had here, so
// the mailbox is kept in a local folder: the directory named by the environment variable
// DXL_CONVERTER_MAILBOX (default: "Office365Mailbox" in the user's profile), one sub-directory per
// account. The sign-in accepts any non-empty address and password and refuses empty ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public class WebCredentials
    {
        internal readonly string User;
        internal readonly string Password;

        public WebCredentials(string username, string password)
        {
            User = username;
            Password = password;
        }
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message)
        {
        }
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public class ExchangeService
    {
        public WebCredentials Credentials { get; set; }
        public Uri Url { get; set; }

        /// <summary>The account's mailbox directory; the sign-in is checked on each request.</summary>
        internal string MailboxPath()
        {
            if (Credentials == null || string.IsNullOrEmpty(Credentials.User) || string.IsNullOrEmpty(Credentials.Password))
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            string root = Environment.GetEnvironmentVariable("DXL_CONVERTER_MAILBOX");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Office365Mailbox");
            }
            string mailbox = Path.Combine(root, Credentials.User);
            Directory.CreateDirectory(mailbox);
            return mailbox;
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            MailboxPath();
            List<Folder> folders = new List<Folder>();
            foreach (string directory in Directory.GetDirectories(parentFolderId.Path).OrderBy(d => d).Take(view.PageSize))
            {
                folders.Add(Folder.Load(this, directory));
            }
            return new FindFoldersResults(folders);
        }
    }

    public class FolderId
    {
        internal readonly string Path;

        internal FolderId(string path)
        {
            Path = path;
        }
    }

    public class FolderView
    {
        internal readonly int PageSize;

        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> folders;

        internal FindFoldersResults(List<Folder> folders)
        {
            this.folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            return folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return folders.GetEnumerator();
        }
    }

    /// <summary>A mailbox folder: a directory, its folder class in the file ".folderclass".</summary>
    public class Folder
    {
        private const string ClassFile = ".folderclass";
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public FolderId Id { get; private set; }

        internal static Folder Load(ExchangeService service, string directory)
        {
            string classFile = System.IO.Path.Combine(directory, ClassFile);
            return new Folder(service)
            {
                DisplayName = System.IO.Path.GetFileName(directory),
                FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null,
                Id = new FolderId(directory)
            };
        }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string directory = service.MailboxPath();
            if (name == WellKnownFolderName.Inbox)
            {
                directory = System.IO.Path.Combine(directory, "Inbox");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    File.WriteAllText(System.IO.Path.Combine(directory, ClassFile), "IPF.Note");
                }
            }
            return Load(service, directory);
        }

        public void Save(FolderId parentFolderId)
        {
            service.MailboxPath();
            string directory = System.IO.Path.Combine(parentFolderId.Path, DisplayName);
            if (Directory.Exists(directory))
            {
                throw new ServiceRequestException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(directory);
            File.WriteAllText(System.IO.Path.Combine(directory, ClassFile), FolderClass ?? "");
            Id = new FolderId(directory);
        }
    }
}
