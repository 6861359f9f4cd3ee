/*
 * Walks each entry in folderEntries whose tree node is checked, reads every .dxl file in the
 * matching directory on disk, and uploads it through the Exchange service as a contact, calendar
 * item, task or mail message, chosen by the document type the parser reports. For each folder a
 * mail target is resolved from the cleaned node path with InitFolderPathID. Contacts, calendar
 * items and tasks instead resolve a subfolder, keep it in a field and track its path in
 * lastStatus, so a run of items of the same type reuses one lookup. Each item is built with
 * Aspose.Email MAPI types from fields pulled out by bodyParser.ExtractBody and then handed to
 * ExportContact, ExportAppointment, ExportTask or SaveMessageAsItem. Progress and status text
 * reach progressForm through Invoke, and once all folders are done a preview page is written and
 * loaded into the browser control.
 */
using System;
using System.IO;
using System.Linq;

using System.Text;
using System.Windows.Forms;


using Aspose.Email.Mapi;

using Microsoft.Exchange.WebServices.Data;
using Microsoft.Win32;
using System.ComponentModel;
using Aspose.Email;


using System.Reflection;
using System.Management;
using BrightIdeasSoftware;

namespace QuabeNex
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// BackgroundWorker DoWork handler, so it runs off the UI thread. Every change to a control
        /// goes through Invoke when InvokeRequired is true. Any exception escaping the per-folder
        /// work lands in the catch at the end, which shows it before the worker finishes.
        /// </summary>
        private void ConvertFolders(object sender, DoWorkEventArgs e)
        {
            // Without a service nothing can be uploaded, so the handler ends at once. The progress
            // style, lastStatus and the folder fields are left exactly as an earlier run left
            // them.
            if (exchangeService == null)
            {
                return;
            }
            // lastStatus holds the path whose contact, calendar or task folder was resolved last,
            // and the Contains checks below compare against it. Clearing it makes the first such
            // item of this run resolve its folder again instead of reusing a target left over from
            // a previous run.
            lastStatus = "";

            try
            {
                // The bar is put into marquee style once, before any folder is scanned. Later
                // steps only set the maximum, the value and the status text. The thread check uses
                // folderTree even though the style belongs to progressForm.
                if (folderTree.InvokeRequired)
                {
                    folderTree.Invoke(new MethodInvoker(SetProgressMarqueeStyle));
                }
                else
                {
                    progressForm.ProgressStyle = ProgressBarStyle.Marquee;
                }

                // Entries whose node is unchecked are passed over without touching the progress
                // display. The fields exchangeInbox, exchangeSentFolder, exchangeDraftsFolder and
                // lastStatus are not reset between folders, so a cached target can carry from one
                // folder into the next when its path still matches.
                foreach (clsFolderList item in folderEntries)
                {
                    if (item.TreeNode.Checked)
                    {
                        string folderPath = "";
                        folderPath = item.TreeNode.FullPath;
                        // cleanPath is the node path with every occurrence of lastError removed.
                        // It is the base for the mail folder lookup and for the contact, calendar
                        // and task subpaths built further down. folderPath keeps the unstripped
                        // text, and that is what the status line shows.
                        string cleanPath = folderPath.Replace(lastError, "");
                        // The folder resolved here receives everything that falls through to the
                        // mail branch. Contacts, calendar entries and tasks resolve their own
                        // folders further down, which also sets currentFolder, so the mail
                        // folder is kept apart.
                        currentFolder = InitFolderPathID(cleanPath, "");
                        // If the lookup returned null, mail items in this folder are still
                        // converted from their files, but SaveMessageAsItem is skipped for them
                        // and no dialog reports it.
                        Folder mailFolder = currentFolder;

                        // A failure anywhere in this folder shows a dialog, and the outer loop
                        // then moves on to the next checked entry. One example is a node path that
                        // is not an existing directory, which makes GetFiles throw.
                        try
                        {
                            // The node's full path, joined with the tree's path separator, is used
                            // directly as a file-system directory. The node texts must therefore
                            // form a real directory path for any file to be found.
                            DirectoryInfo DIRxmail = new DirectoryInfo(item.TreeNode.FullPath);

                            // GetFiles lists the directory afresh on every call. The count covers
                            // all files, not only .dxl files, so the progress maximum can be well
                            // above the number of items that end up processed.
                            if (DIRxmail.GetFiles().Count() > 0)
                            {
                                int fileCount = DIRxmail.GetFiles().Count();

                                // The delegate captures fileCount and folderPath. Invoke blocks
                                // the worker until the delegate has run on the UI thread, so the
                                // maximum and the folder status are in place before any progress
                                // value for this folder is set.
                                MethodInvoker showFolder = delegate
                                {
                                    progressForm.ProgressMaximumValue = fileCount;
                                    progressForm.prStatus = StringTable.StringTable.Get(30224) + folderPath;
                                };
                                if (folderTree.InvokeRequired)
                                {
                                    folderTree.Invoke(showFolder);
                                }
                                else
                                {
                                    showFolder();
                                }

                                if (fileCount > 0)
                                {
                                    // value2 counts the items of this folder that reached a type
                                    // branch. It drives the progress value, the 30-item cap and
                                    // the temporary file name, and it restarts at zero for every
                                    // folder. Skipped files never raise it: other extensions, null
                                    // or empty parse results, and excluded doctypes.
                                    int value2 = 0;
                                    // GetFiles does not guarantee any order. When the cap applies,
                                    // which 30 items of a folder get processed therefore depends
                                    // on the order the file system returns.
                                    foreach (FileInfo filee in DIRxmail.GetFiles())
                                    {
                                        string ext = filee.Extension;

                                        // The comparison ignores case, so a file ending in ".DXL"
                                        // is converted too.
                                        if (ext.ToLower() == ".dxl")
                                        {
                                            try
                                            {
                                                // The freshly created object is replaced at once by
                                                // the parser's result. A null result skips the file
                                                // silently, with no dialog and no count.
                                                dxlfiledataobject dxlfilekdata = new dxlfiledataobject();
                                                dxlfilekdata = bodyParser.ReadDxlFile(filee.FullName);
                                                if (dxlfilekdata != null)
                                                {
                                                    // A file whose parsed data list is empty is passed
                                                    // over in the same way, without a count.
                                                    if (dxlfilekdata.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            // A missing doctype becomes "document". That value
                                                            // matches none of the type branches below, so such a
                                                            // file is handled as mail.
                                                            if (dxlfilekdata.doctype == null)
                                                            {
                                                                dxlfilekdata.doctype = "document";
                                                            }

                                                            // The exclusion list compares lowercased text, so
                                                            // "Workflow" or "PROJECT" is skipped too. Such files
                                                            // produce nothing and do not count toward the cap.
                                                            // Every doctype not listed here, including unknown
                                                            // ones, goes on to the branches below.
                                                            if (dxlfilekdata.doctype != null && dxlfilekdata.doctype.ToLower() != "project" && dxlfilekdata.doctype.ToLower() != "resource" && 
                                                                dxlfilekdata.doctype.ToLower() != "baseline" && dxlfilekdata.doctype.ToLower() != "proation" && dxlfilekdata.doctype.ToLower() != "workflow" && dxlfilekdata.doctype.ToLower() != "workflowtemplate")
                                                            {
                                                                // The branch tests from here on compare
                                                                // case-sensitively, unlike the exclusion list above.
                                                                // A doctype of "Contact", "Event" or "Task" in a
                                                                // different case is therefore not matched by its
                                                                // branch and falls through to the mail branch.
                                                                if (dxlfilekdata.doctype == "contact" || dxlfilekdata.doctype == "address")
                                                                {
                                                                    // The contact target is the cleaned folder path plus
                                                                    // a fixed suffix from the string table. The Contains
                                                                    // test lets consecutive contacts reuse the folder
                                                                    // already held in exchangeInbox. Any other type in
                                                                    // between replaces lastStatus, so a contact, a
                                                                    // calendar item and then another contact cause three
                                                                    // lookups.
                                                                    string extctx = cleanPath + StringTable.StringTable.Get(30266);
                                                                    if (!lastStatus.ToLower().Contains(extctx.ToLower()))
                                                                    {
                                                                        lastStatus = extctx.Replace(lastError, "");
                                                                        // If removing lastError leaves nothing, the
                                                                        // unstripped path is used, so the lookup gets that
                                                                        // path instead of an empty one.
                                                                        if (string.IsNullOrEmpty(lastStatus))
                                                                        {
                                                                            lastStatus = extctx;
                                                                        }
                                                                        // The result stays in exchangeInbox across files and
                                                                        // folders until lastStatus changes again. If it is
                                                                        // null, contacts are still built but ExportContact
                                                                        // is skipped, and nothing is reported.
                                                                        exchangeInbox = InitFolderPathID(lastStatus, "address");
                                                                    }

                                                                    // In this branch the cap is tested after the folder
                                                                    // lookup, so the 31st contact can still trigger a
                                                                    // lookup before the loop stops. Trace: on the 31st
                                                                    // counted item value2 becomes 31, and 31 > 30, so
                                                                    // break leaves the file loop and the next checked
                                                                    // folder begins. At most 30 items per folder are
                                                                    // handled unless activationMessage equals
                                                                    // "needtoimportall".
                                                                    value2++;
                                                                    if (activationMessage != "needtoimportall")
                                                                    {
                                                                        if (value2 > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    try
                                                                    {
                                                                        // Each field is read by key from the parsed data and
                                                                        // set only when the text is non-empty, so missing
                                                                        // keys leave the contact's defaults in place. Any
                                                                        // exception while building or exporting the contact
                                                                        // shows its message in the catch below, and the file
                                                                        // loop continues with the next file.
                                                                        MapiContact contact = new MapiContact();

                                                                        string contactName = bodyParser.ExtractBody(dxlfilekdata.dxldata, "displayname");
                                                                        if (!string.IsNullOrEmpty(contactName))
                                                                        {
                                                                            contact.NameInfo.DisplayName = contactName;
                                                                        }
                                                                        string department = bodyParser.ExtractBody(dxlfilekdata.dxldata, "department");
                                                                        string profession = bodyParser.ExtractBody(dxlfilekdata.dxldata, "profession");
                                                                        if (!string.IsNullOrEmpty(department))
                                                                        {
                                                                            // A new professional set is created only when a
                                                                            // department is present. The profession,
                                                                            // organization, office, assistant and manager lines
                                                                            // after it write into whatever set the contact holds
                                                                            // at that point.
                                                                            contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(department, profession);
                                                                        }
                                                                        if (string.IsNullOrEmpty(profession) == false)
                                                                        {
                                                                            contact.ProfessionalInfo.Profession = profession;
                                                                        }
                                                                        string organization = bodyParser.ExtractBody(dxlfilekdata.dxldata, "organization");
                                                                        if (!string.IsNullOrEmpty(organization))
                                                                        {
                                                                            contact.ProfessionalInfo.DepartmentName = organization;
                                                                        }
                                                                        string officeLocation = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ofileu");
                                                                        if (!string.IsNullOrEmpty(officeLocation))
                                                                        {
                                                                            contact.ProfessionalInfo.OfficeLocation = officeLocation;
                                                                        }
                                                                        string assistant = bodyParser.ExtractBody(dxlfilekdata.dxldata, "assistant");
                                                                        if (!string.IsNullOrEmpty(assistant))
                                                                        {
                                                                            contact.ProfessionalInfo.Assistant = assistant;
                                                                        }
                                                                        string manager = bodyParser.ExtractBody(dxlfilekdata.dxldata, "manager");
                                                                        if (!string.IsNullOrEmpty(manager))
                                                                        {
                                                                            contact.ProfessionalInfo.ManagerName = manager;
                                                                        }
                                                                        string spouse = bodyParser.ExtractBody(dxlfilekdata.dxldata, "spouse");
                                                                        if (!string.IsNullOrEmpty(spouse))
                                                                        {
                                                                            contact.PersonalInfo.SpouseName = spouse;
                                                                        }
                                                                        string children = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ichildru");
                                                                        if (!string.IsNullOrEmpty(children))
                                                                        {
                                                                            // Children are split on single spaces. "Anna Ben"
                                                                            // becomes two entries, a double space yields an
                                                                            // empty entry between names, and a single child's
                                                                            // name that contains a space is split into parts as
                                                                            // well.
                                                                            contact.PersonalInfo.Children = children.Split(new char[] { ' ' });
                                                                        }
                                                                        string businessPhone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ophonenumber");
                                                                        if (!string.IsNullOrEmpty(businessPhone))
                                                                        {
                                                                            contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                                                        }
                                                                        string businessFax = bodyParser.ExtractBody(dxlfilekdata.dxldata, "fax_number");
                                                                        if (!string.IsNullOrEmpty(businessFax))
                                                                        {
                                                                            contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                                                        }
                                                                        string mobilePhone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "cellular");
                                                                        if (!string.IsNullOrEmpty(mobilePhone))
                                                                        {
                                                                            contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                                                        }
                                                                        string assistantPhone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "aphonenumber");
                                                                        if (!string.IsNullOrEmpty(assistantPhone))
                                                                        {
                                                                            contact.Telephones.AssistantTelephoneNumber = assistantPhone;
                                                                        }
                                                                        string primaryPhone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "primary_phone");
                                                                        if (!string.IsNullOrEmpty(primaryPhone))
                                                                        {
                                                                            contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
                                                                        }
                                                                        // The phonenumber key fills the home number here. If
                                                                        // hphonenumber also holds text, its assignment
                                                                        // further down replaces this value.
                                                                        string phoneNumber = bodyParser.ExtractBody(dxlfilekdata.dxldata, "phonenumber");
                                                                        if (!string.IsNullOrEmpty(phoneNumber))
                                                                        {
                                                                            contact.Telephones.HomeTelephoneNumber = phoneNumber;
                                                                        }
                                                                        string homePage = bodyParser.ExtractBody(dxlfilekdata.dxldata, "homepage");
                                                                        if (!string.IsNullOrEmpty(homePage))
                                                                        {
                                                                            contact.PersonalInfo.PersonalHomePage = homePage;
                                                                        }
                                                                        // Work and home addresses are filled part by part
                                                                        // from separate keys, so an address can end up
                                                                        // partly set. A record with only a work postal code
                                                                        // yields a work address holding just that code.
                                                                        string workPostalCode = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ozip");
                                                                        if (!string.IsNullOrEmpty(workPostalCode))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                                                        }
                                                                        string workCountry = bodyParser.ExtractBody(dxlfilekdata.dxldata, "country");
                                                                        if (!string.IsNullOrEmpty(workCountry))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                                                        }
                                                                        string homePostalCode = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ohzip");
                                                                        if (!string.IsNullOrEmpty(homePostalCode))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                                                        }
                                                                        string homeCountry = bodyParser.ExtractBody(dxlfilekdata.dxldata, "hcountry");
                                                                        if (!string.IsNullOrEmpty(homeCountry))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                                                        }
                                                                        string homeAddress = bodyParser.ExtractBody(dxlfilekdata.dxldata, "haddress");
                                                                        if (!string.IsNullOrEmpty(homeAddress))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                                                        }
                                                                        string fileUnder = bodyParser.ExtractBody(dxlfilekdata.dxldata, "fileunder");
                                                                        if (!string.IsNullOrEmpty(fileUnder))
                                                                        {
                                                                            contact.NameInfo.FileUnder = fileUnder;
                                                                        }
                                                                        string business2Phone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "xphoneumber");
                                                                        if (!string.IsNullOrEmpty(business2Phone))
                                                                        {
                                                                            contact.Telephones.Business2TelephoneNumber = business2Phone;
                                                                        }
                                                                        string homePhone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "hphonenumber");
                                                                        if (!string.IsNullOrEmpty(homePhone))
                                                                        {
                                                                            // This overwrites any home number set from
                                                                            // phonenumber above, so hphonenumber takes
                                                                            // precedence when both keys hold text.
                                                                            contact.Telephones.HomeTelephoneNumber = homePhone;
                                                                        }
                                                                        string home2Phone = bodyParser.ExtractBody(dxlfilekdata.dxldata, "h2phonenumber");
                                                                        if (!string.IsNullOrEmpty(home2Phone))
                                                                        {
                                                                            contact.Telephones.Home2TelephoneNumber = home2Phone;
                                                                        }
                                                                        string pager = bodyParser.ExtractBody(dxlfilekdata.dxldata, "pager");
                                                                        if (!string.IsNullOrEmpty(pager))
                                                                        {
                                                                            contact.Telephones.PagerTelephoneNumber = pager;
                                                                        }
                                                                        string familyName = bodyParser.ExtractBody(dxlfilekdata.dxldata, "familyname");
                                                                        if (!string.IsNullOrEmpty(familyName))
                                                                        {
                                                                            contact.NameInfo.Surname = familyName;
                                                                        }
                                                                        string initials = bodyParser.ExtractBody(dxlfilekdata.dxldata, "initials");
                                                                        if (!string.IsNullOrEmpty(initials))
                                                                        {
                                                                            contact.NameInfo.Initials = initials;
                                                                        }

                                                                        string workStreet = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ostreet");
                                                                        if (!string.IsNullOrEmpty(workStreet))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                                                        }

                                                                        string workCity = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ocity");
                                                                        if (!string.IsNullOrEmpty(workCity))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.City = workCity;
                                                                        }

                                                                        string workState = bodyParser.ExtractBody(dxlfilekdata.dxldata, "ostate");
                                                                        if (!string.IsNullOrEmpty(workState))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                                                        }

                                                                        string homeStreet = bodyParser.ExtractBody(dxlfilekdata.dxldata, "hstreet");
                                                                        if (!string.IsNullOrEmpty(homeStreet))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                                                        }

                                                                        string homeCity = bodyParser.ExtractBody(dxlfilekdata.dxldata, "hcity");
                                                                        if (!string.IsNullOrEmpty(homeCity))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                                                        }

                                                                        string homeState = bodyParser.ExtractBody(dxlfilekdata.dxldata, "hstate");
                                                                        if (!string.IsNullOrEmpty(homeState))
                                                                        {
                                                                            contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                                                        }

                                                                        string nickname = bodyParser.ExtractBody(dxlfilekdata.dxldata, "nickname");
                                                                        if (!string.IsNullOrEmpty(nickname))
                                                                        {
                                                                            contact.NameInfo.Nickname = nickname;
                                                                        }

                                                                        string workAddress = bodyParser.ExtractBody(dxlfilekdata.dxldata, "oaddress");
                                                                        if (!string.IsNullOrEmpty(workAddress))
                                                                        {
                                                                            contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                                                        }

                                                                        string middleName = bodyParser.ExtractBody(dxlfilekdata.dxldata, "middlename");
                                                                        if (!string.IsNullOrEmpty(middleName))
                                                                        {
                                                                            contact.NameInfo.MiddleName = middleName;
                                                                        }

                                                                        string email = bodyParser.ExtractBody(dxlfilekdata.dxldata, "email");
                                                                        if (!string.IsNullOrEmpty(email))
                                                                        {
                                                                            // The same text serves as both the display name and
                                                                            // the address of the first e-mail entry.
                                                                            contact.ElectronicAddresses.Email1.DisplayName = email;
                                                                            contact.ElectronicAddresses.Email1.EmailAddress = email;
                                                                        }

                                                                        string businessHomePage = bodyParser.ExtractBody(dxlfilekdata.dxldata, "bhomepgae");
                                                                        if (!string.IsNullOrEmpty(businessHomePage))
                                                                        {
                                                                            contact.PersonalInfo.BusinessHomePage = businessHomePage;
                                                                        }

                                                                        // The text is trimmed before the emptiness test, so
                                                                        // a body made only of whitespace is not stored.
                                                                        // Non-empty text passes through CleanHtmlText before
                                                                        // it becomes the contact body.
                                                                        string bodyText = bodyParser.ExtractBody(dxlfilekdata.dxldata, "messageBodyText");
                                                                        bodyText = bodyText.Trim();
                                                                        if (!string.IsNullOrEmpty(bodyText))
                                                                        {
                                                                            contact.Body = CleanHtmlText(bodyText);
                                                                        }

                                                                        // The events set is assigned to the contact even
                                                                        // when neither date parses, so each contact that
                                                                        // reaches this point carries one. Dates that are
                                                                        // missing or unparsable leave their property at its
                                                                        // default value.
                                                                        MapiContactEventPropertySet events = new MapiContactEventPropertySet();
                                                                        try
                                                                        {
                                                                            string birthday = bodyParser.ExtractBody(dxlfilekdata.dxldata, "gotbday");
                                                                            string anniversary = bodyParser.ExtractBody(dxlfilekdata.dxldata, "wed_anniv");
                                                                            // Calling ToString on a string returns the same
                                                                            // text, so this test simply means non-null and
                                                                            // non-empty.
                                                                            if (birthday != null && birthday.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // DateTime.Parse follows the current culture, so a
                                                                                    // text such as 03/04/1990 is read as March or April
                                                                                    // depending on regional settings. A parse failure is
                                                                                    // swallowed and leaves Birthday unset.
                                                                                    events.Birthday = DateTime.Parse(birthday);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }

                                                                            if (anniversary != null && anniversary.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    events.WeddingAnniversary = DateTime.Parse(anniversary);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }

                                                                        contact.Events = events;

                                                                        // The export runs before the progress update. The
                                                                        // status line for an item therefore appears only
                                                                        // after its upload call has returned.
                                                                        if (exchangeInbox != null)
                                                                        {
                                                                            ExportContact(exchangeInbox.Id, contact);
                                                                        }

                                                                        // The thread check uses fromLabel while the update
                                                                        // touches progressForm. Invoke blocks until the UI
                                                                        // thread has applied the value and the text.
                                                                        MethodInvoker showContact = delegate
                                                                        {
                                                                            progressForm.ProgressValue = value2;
                                                                            progressForm.prStatus = "Processing: " + contact.Subject + " is being completed";
                                                                        };
                                                                        if (fromLabel.InvokeRequired)
                                                                        {
                                                                            fromLabel.Invoke(showContact);
                                                                        }
                                                                        else
                                                                        {
                                                                            showContact();
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                                else if (dxlfilekdata.doctype == "event" || dxlfilekdata.doctype == "calendar")
                                                                {
                                                                    // Here value2 rises and the cap is tested before the
                                                                    // folder lookup. The 31st calendar item of a folder
                                                                    // therefore ends the file loop without resolving a
                                                                    // folder or uploading anything.
                                                                    value2++;
                                                                    if (activationMessage != "needtoimportall")
                                                                    {
                                                                        if (value2 > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    // The calendar target is the cleaned folder path
                                                                    // plus another fixed suffix. The resolved folder is
                                                                    // kept in exchangeSentFolder, and it is reused while
                                                                    // lastStatus still contains this path.
                                                                    string calendarpath = cleanPath + StringTable.StringTable.Get(30324);

                                                                    if (!lastStatus.ToLower().Contains(calendarpath.ToLower()))
                                                                    {
                                                                        // As in the contact branch, lastStatus takes the
                                                                        // calendar path with lastError stripped.
                                                                        lastStatus = calendarpath;
                                                                        lastStatus = lastStatus.Replace(lastError, "");
                                                                        exchangeSentFolder = InitFolderPathID(lastStatus, "calendar");
                                                                    }
                                                                    // Unlike the contact branch, any failure while
                                                                    // building or exporting a calendar item is swallowed
                                                                    // without a dialog. The item has already been
                                                                    // counted toward the cap even if nothing was
                                                                    // uploaded.
                                                                    try
                                                                    {
                                                                        MapiCalendar calendaritem = new MapiCalendar();

                                                                        // Start and end come from the "from" and "to" keys.
                                                                        // Each is parsed with the current culture and left
                                                                        // at its default when missing or unparsable, so an
                                                                        // item may carry only one of the two.
                                                                        string startdate = bodyParser.ExtractBody(dxlfilekdata.dxldata, "from");
                                                                        if (string.IsNullOrEmpty(startdate) == false)
                                                                        {
                                                                            try
                                                                            {
                                                                                calendaritem.StartDate = DateTime.Parse(startdate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        string enddate = bodyParser.ExtractBody(dxlfilekdata.dxldata, "to");
                                                                        if (string.IsNullOrEmpty(enddate) == false)
                                                                        {
                                                                            try
                                                                            {
                                                                                calendaritem.EndDate = DateTime.Parse(enddate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        // Any non-empty meeting_show_time_as value sets the
                                                                        // status to Busy; the text of the field is not
                                                                        // inspected.
                                                                        string busystatus = bodyParser.ExtractBody(dxlfilekdata.dxldata, "meeting_show_time_as");
                                                                        if (!string.IsNullOrEmpty(busystatus))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendaritem.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        string subject = bodyParser.ExtractBody(dxlfilekdata.dxldata, "subject");
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendaritem.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        string BOARDROOM_NAME = bodyParser.ExtractBody(dxlfilekdata.dxldata, "location");
                                                                        if (!string.IsNullOrEmpty(BOARDROOM_NAME))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendaritem.Location = BOARDROOM_NAME;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        // The parsed object is handed whole to
                                                                        // ApplyBodiesToCalendar after the subject, dates and
                                                                        // location are set, just before the export.
                                                                        ApplyBodiesToCalendar(calendaritem, dxlfilekdata);

                                                                        // When the calendar folder lookup returned null, the
                                                                        // item is built but not exported, and no dialog
                                                                        // reports it.
                                                                        if (exchangeSentFolder != null)
                                                                        {
                                                                            ExportAppointment(exchangeSentFolder.Id, calendaritem);
                                                                        }

                                                                        MethodInvoker showCalendar = delegate
                                                                        {
                                                                            progressForm.ProgressValue = value2;
                                                                            progressForm.prStatus = "Processing: " + calendaritem.Subject + " is being completed";
                                                                        };
                                                                        if (fromLabel.InvokeRequired)
                                                                        {
                                                                            fromLabel.Invoke(showCalendar);
                                                                        }
                                                                        else
                                                                        {
                                                                            showCalendar();
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else if (dxlfilekdata.doctype == "task")
                                                                {
                                                                    // Tasks follow the calendar pattern. They are
                                                                    // counted and capped before their folder is
                                                                    // resolved, and the resolved folder is kept in
                                                                    // exchangeDraftsFolder until lastStatus changes.
                                                                    value2++;
                                                                    if (activationMessage != "needtoimportall")
                                                                    {
                                                                        if (value2 > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }

                                                                    string taskpath = cleanPath + StringTable.StringTable.Get(30346);

                                                                    if (!lastStatus.ToLower().Contains(taskpath.ToLower()))
                                                                    {
                                                                        lastStatus = taskpath;
                                                                        lastStatus = lastStatus.Replace(lastError, "");
                                                                        exchangeDraftsFolder = InitFolderPathID(lastStatus, "task");
                                                                    }
                                                                    try
                                                                    {
                                                                        MapiTask taskitem = new MapiTask();

                                                                        string startdate = bodyParser.ExtractBody(dxlfilekdata.dxldata, "from");
                                                                        if (string.IsNullOrEmpty(startdate) == false)
                                                                        {
                                                                            try
                                                                            {
                                                                                taskitem.StartDate = DateTime.Parse(startdate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        // The due date comes from the "due" key, not from
                                                                        // "to" as for calendar items. Parsing follows the
                                                                        // current culture, and a failure leaves DueDate
                                                                        // unset.
                                                                        string enddate = bodyParser.ExtractBody(dxlfilekdata.dxldata, "due");
                                                                        if (string.IsNullOrEmpty(enddate) == false)
                                                                        {
                                                                            try
                                                                            {
                                                                                taskitem.DueDate = DateTime.Parse(enddate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        string subject = bodyParser.ExtractBody(dxlfilekdata.dxldata, "subject");
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskitem.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }

                                                                        ApplyBodiesToTask(taskitem, dxlfilekdata);

                                                                        // With a null task folder the item is built but not
                                                                        // exported. Failures in this branch are swallowed
                                                                        // silently, as they are for calendar items.
                                                                        if (exchangeDraftsFolder != null)
                                                                        {
                                                                            ExportTask(exchangeDraftsFolder.Id, taskitem);
                                                                        }

                                                                        MethodInvoker showTask = delegate
                                                                        {
                                                                            progressForm.ProgressValue = value2;
                                                                            progressForm.prStatus = "Processing: " + taskitem.Subject + " is being completed";
                                                                        };
                                                                        if (fromLabel.InvokeRequired)
                                                                        {
                                                                            fromLabel.Invoke(showTask);
                                                                        }
                                                                        else
                                                                        {
                                                                            showTask();
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Everything not matched above is treated as mail.
                                                                    // It is saved into the folder resolved at the start
                                                                    // of this folder's pass rather than into a cached
                                                                    // subfolder, and it is counted and capped like the
                                                                    // other types.
                                                                    value2++;
                                                                    if (activationMessage != "needtoimportall")
                                                                    {
                                                                        if (value2 > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    // The temporary name joins the system temp
                                                                    // directory, the per-folder counter and a fixed
                                                                    // suffix. GetTempPath ends with a separator, so the
                                                                    // counter begins the file name. Because value2
                                                                    // restarts for each folder, the first message of
                                                                    // every folder uses a name beginning with 1 again.
                                                                    string tempfile = Path.GetTempPath() + value2.ToString() + StringTable.StringTable.Get(30422);
                                                                    // ConvertToEml receives the name and the parsed
                                                                    // data, and the path it returns is the one loaded.
                                                                    // The mail is read with MailMessage.Load and
                                                                    // converted to a Unicode MAPI message before any
                                                                    // folder is touched.
                                                                    tempfile = ConvertToEml(tempfile, dxlfilekdata, false);
                                                                    MailMessage msg = MailMessage.Load(tempfile);
                                                                    MapiMessage message = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);

                                                                    // ApplyBodiesToMessage works on the converted MAPI
                                                                    // message, after the loaded mail has been turned
                                                                    // into it.
                                                                    ApplyBodiesToMessage(message, dxlfilekdata);
                                                                    // The mail branch has no try of its own. A failure
                                                                    // while loading, converting or saving shows a dialog
                                                                    // from the catch below, and the loop goes on to the
                                                                    // next file.
                                                                    if (mailFolder != null)
                                                                    {
                                                                        SaveMessageAsItem(mailFolder.Id, message);
                                                                    }

                                                                    MethodInvoker showMessage = delegate
                                                                    {
                                                                        progressForm.ProgressValue = value2;
                                                                        progressForm.prStatus = "Processing: " + message.Subject + " is being completed";
                                                                    };
                                                                    if (fromLabel.InvokeRequired)
                                                                    {
                                                                        fromLabel.Invoke(showMessage);
                                                                    }
                                                                    else
                                                                    {
                                                                        showMessage();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // This catch reports failures from any branch that
                                                            // has no handler of its own, mostly from the mail
                                                            // branch. Execution then continues with the
                                                            // reference release below and the next file.
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }

                                                    // Dropping the reference lets the parsed file be
                                                    // collected before the next file is read.
                                                    dxlfilekdata = null;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Failures in parsing show a dialog and the loop
                                                // continues with the next file.
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }

                // After every checked folder has been handled, a fixed page taken from the string
                // table is written under tempPath and then loaded into the browser control.
                string previewPath = tempPath + StringTable.StringTable.Get(28304);

                if (File.Exists(previewPath))
                {
                    // An existing file is deleted first. The writer below opens without append, so
                    // any leftover content would not survive in either case.
                    File.Delete(previewPath);
                }

                // The page is written as UTF-8. Close flushes it, and the finally disposes the
                // writer again, which a StreamWriter allows. The file is complete before the
                // browser is pointed at it.
                StreamWriter sw = new StreamWriter(previewPath, false, Encoding.UTF8);
                try
                {
                    sw.Write(StringTable.StringTable.Get(30682));
                    sw.Close();
                }
                finally
                {
                    if (sw != null)
                    {
                        ((IDisposable)sw).Dispose();
                    }
                }

                MethodInvoker showPreview = delegate
                {
                    // The page is shown only if the file exists when the delegate runs on the UI
                    // thread.
                    if (previewPath != "" && File.Exists(previewPath))
                    {
                        webBrowser.Url = new Uri(previewPath);
                    }

                    // The tree is enabled again only on this path. An exception that reaches the
                    // outer catch first skips this step and leaves the tree in whatever state it
                    // had.
                    folderTree.Enabled = true;
                };
                if (folderTree.InvokeRequired)
                {
                    folderTree.Invoke(showPreview);
                }
                else
                {
                    showPreview();
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-folder try end up here, such as deleting or writing the
                // preview file. They show their message before the handler returns and the worker
                // finishes.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
