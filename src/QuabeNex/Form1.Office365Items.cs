/*
 * Copies items read through Aspose.Email's MAPI types into an Exchange mailbox through the EWS
 * managed API, and holds the form-side helpers around that export: folder tree state, progress bar
 * style and the window title chosen by the activation check. Each export method builds a new EWS
 * item bound to the shared exchangeService, fills it from the MAPI object and calls Save with the
 * target FolderId. Save errors appear in a MessageBox and the method returns normally, so the
 * caller can go on to the next item. Messages pass through a temporary .eml file under tempPath
 * named by GetRandomFileStem, while contacts, appointments and tasks are copied property by
 * property. The activationMessage field written by UpdateActivationTitle is read later by
 * ShowTrailMessageAndDisableTree, so the title update has to run first for the notice text to
 * match.
 */
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Windows.Forms;
using System.IO;
using File = System.IO.File;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace QuabeNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds a decimal file-name stem by XOR-folding the four 32-bit words of a fresh GUID
        /// into one uint. For example, words 0x00000001, 0x00000002, 0x00000004 and 0x00000008 fold
        /// to 15, giving "15". The result is one to ten digits long, from "0" up to "4294967295",
        /// and has no extension or separator, so callers append their own.
        /// </summary>
        public string GetRandomFileStem()
        {
            // ToByteArray returns 16 bytes, so offsets 0, 4, 8 and 12 read four non-overlapping
            // words that together cover the whole GUID.
            byte[] guidBytes = Guid.NewGuid().ToByteArray();
            uint hashValue = BitConverter.ToUInt32(guidBytes, 0) ^ BitConverter.ToUInt32(guidBytes, 4) ^ BitConverter.ToUInt32(guidBytes, 8) ^ BitConverter.ToUInt32(guidBytes, 12);
            // The uint is printed without padding, so stems differ in length and never carry a
            // sign.
            return hashValue.ToString();
        }
        /// <summary>
        /// Converts one MAPI message to an EWS mail item by round-tripping it through a temporary
        /// .eml file, so the server receives the full MIME content. A failure while writing the
        /// file, building the item or saving it to the server is shown to the user.
        /// </summary>
        private void SaveMessageAsItem(FolderId folderID, MapiMessage objMailMessage)
        {
            try
            {
                // Requires tempPath to name an existing, writable directory. The file name comes
                // from GetRandomFileStem, so nothing from the message itself ends up in the path.
                string rfc = tempPath + "\\" + GetRandomFileStem() + ".eml";
                // Aspose writes the complete message as EML to this path. The bytes are read back
                // two lines below, so the write has to finish before ReadAllBytes runs.
                objMailMessage.Save(rfc, SaveOptions.DefaultEml);
                // The new item is bound to the shared exchangeService. Nothing reaches the server
                // until Save is called with the folder id.
                EmailMessage emailMessage = new EmailMessage(exchangeService);
                byte[] mimeContent = File.ReadAllBytes(rfc);
                // The whole EML file becomes the item's MIME content, labelled UTF-8. Headers,
                // body and attachments therefore come from the file rather than being set one
                // property at a time.
                emailMessage.MimeContent = new MimeContent("UTF-8", mimeContent);

                // The extended property is set on top of the MIME content, so it is sent in the
                // same Save call. Its tag and value are used exactly as written.
                ExtendedPropertyDefinition extendedPropertyDefinition = new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                emailMessage.SetExtendedProperty(extendedPropertyDefinition, 1);

                try
                {
                    // Save has its own try so that a server rejection is reported and control
                    // still reaches the file delete below.
                    emailMessage.Save(folderID);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // The temporary .eml is removed whether or not the server accepts the item.
                System.IO.File.Delete(rfc); //if temp location file was in disk
                emailMessage = null;
            }
            catch (Exception ex)
            {
                // This catches failures in writing or reading the temporary file or in building
                // the item. When one of these happens, the delete above is not reached.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds an EWS Contact from a MAPI contact in separate try blocks: display name, the
        /// other name parts, professional and address data, email slots, and phones plus a few
        /// leftovers. An exception in one block abandons the rest of that block only, so later
        /// blocks still run and the contact is still saved with whatever was filled in. Three
        /// address entries and three email entries are created up front and attached near the end
        /// of their blocks. A null contact saves nothing and shows no message.
        /// </summary>
        private void ExportContact(FolderId folderID, MapiContact contact)
        {


            try
            {
                Contact outlookContact = new Contact(exchangeService);

                PhysicalAddressEntry workAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry homeAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry otherAddress = new PhysicalAddressEntry();

                EmailAddress email1 = new EmailAddress();
                EmailAddress email2 = new EmailAddress();
                EmailAddress email3 = new EmailAddress();

                // When the contact is null, the empty Contact and entries built above are
                // discarded without a save or any message.
                if (contact != null)
                {
                    // This read sits outside the inner try, so an exception from NameInfo goes to
                    // the outer catch: the error is shown and no contact is saved.
                    string name = contact.NameInfo.DisplayName;
                    if(!string.IsNullOrEmpty(name))
                    {
                        // An error while setting the display name is swallowed, and the remaining
                        // fields are still copied.
                        try { outlookContact.DisplayName = name; }
                        catch {}
                    }

                    try
                    {
                        // The given, middle and surname are copied without an empty check, unlike
                        // the fields below, so null or empty values are passed through as they
                        // are.
                        outlookContact.GivenName = contact.NameInfo.GivenName;
                        outlookContact.MiddleName = contact.NameInfo.MiddleName;
                        outlookContact.Surname = contact.NameInfo.Surname;
                        // Sets the file-as order to "Surname, GivenName" for every exported
                        // contact.
                        outlookContact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                    }
                    catch
                    {

                    }
                    // One try covers professional, personal and all three address groups. The
                    // first exception skips everything after it in this block, including attaching
                    // the address entries at its end.
                    try
                    {
                        string Company = contact.ProfessionalInfo.CompanyName;
                        if (!string.IsNullOrEmpty(Company))
                        {
                            outlookContact.CompanyName = Company;
                        }
                        
                        string Department = contact.ProfessionalInfo.DepartmentName;
                        if (!string.IsNullOrEmpty(Department))
                        {
                            outlookContact.Department = Department;

                        }

                        string Manager = contact.ProfessionalInfo.ManagerName;
                        if (!string.IsNullOrEmpty(Manager))
                        {
                            outlookContact.Manager = Manager;
                        }

                        string OfficeLocation = contact.ProfessionalInfo.OfficeLocation;
                        if (!string.IsNullOrEmpty(OfficeLocation))
                        {
                            outlookContact.OfficeLocation = OfficeLocation;

                        }

                        string Occupation = contact.ProfessionalInfo.Profession;
                        if (!string.IsNullOrEmpty(Occupation))
                        {
                            outlookContact.Profession = Occupation;
                        }
                        string Title = contact.ProfessionalInfo.Title;
                        if (!string.IsNullOrEmpty(Title))
                        {
                            outlookContact.JobTitle = Title;
                        }

                        string AssistantName = contact.ProfessionalInfo.Assistant;
                        if (!string.IsNullOrEmpty(AssistantName))
                        {

                            outlookContact.AssistantName = AssistantName;
                        }

                        string personal_homepage = contact.PersonalInfo.PersonalHomePage;

                        string BusinessHomePage = contact.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(BusinessHomePage))
                        {

                            outlookContact.BusinessHomePage = BusinessHomePage;


                        }

                        string SpouseName = contact.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(SpouseName))
                        {
                            outlookContact.SpouseName = SpouseName;
                        }

                        //PhysicalAddress Entry

                        string HomeAddress = contact.PhysicalAddresses.HomeAddress.Address;
                        // The combined Address text is written into Street first. The separate
                        // Street field further down overwrites it when non-empty. For example,
                        // Address "1 Main St, Springfield" with Street "1 Main St" leaves Street
                        // as "1 Main St", while an empty Street keeps the combined text.
                        if (!string.IsNullOrEmpty(HomeAddress))
                        {
                            homeAddress.Street = HomeAddress;
                        }

                        string HomeCity = contact.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(HomeCity))
                        {
                            homeAddress.City = HomeCity;
                        }

                        string HomeCountry = contact.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(HomeCountry))
                        {
                            homeAddress.CountryOrRegion = HomeCountry;
                        }

                        string HomeCountryCode = contact.PhysicalAddresses.HomeAddress.CountryCode;
                        // When both the country and the code are present, the country set above is
                        // kept. When only the code is present, it fills CountryOrRegion.
                        if (!string.IsNullOrEmpty(HomeCountryCode) && string.IsNullOrEmpty(HomeCountry))
                        {
                            // The country code stands in only when there is no country.
                            homeAddress.CountryOrRegion = HomeCountryCode;
                        }

                        string HomePostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(HomePostalCode))
                        {
                            homeAddress.PostalCode = HomePostalCode;
                        }

                        string HomePostOfficeBox = contact.PhysicalAddresses.HomeAddress.PostOfficeBox;

                        string HomeStateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(HomeStateOrProvince))
                        {
                            homeAddress.State = HomeStateOrProvince;
                        }

                        // This has to stay after the Address assignment so that the dedicated
                        // street field wins whenever both are filled.
                        string HomeAddressStreet = contact.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(HomeAddressStreet))
                        {
                            homeAddress.Street = HomeAddressStreet;
                        }

                        //Work Address

                        string WorkAddress = contact.PhysicalAddresses.WorkAddress.Address;
                        // The work address follows the same pattern as home: the combined Address
                        // goes in first and Street replaces it when present.
                        if (!string.IsNullOrEmpty(WorkAddress))
                        {
                            workAddress.Street = WorkAddress;
                        }

                        string WorkAddressCity = contact.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(WorkAddressCity))
                        {
                            workAddress.City = WorkAddressCity;
                        }

                        string WorkAddressCountry = contact.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(WorkAddressCountry))
                        {
                            workAddress.CountryOrRegion = WorkAddressCountry;
                        }
                         
                        string WorkAddressCountryCode = contact.PhysicalAddresses.WorkAddress.CountryCode;

                        string WorkAddressPostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(WorkAddressPostalCode))
                        {
                            workAddress.PostalCode = WorkAddressPostalCode;
                        }

                        string WorkAddressPostOfficeBox = contact.PhysicalAddresses.WorkAddress.PostOfficeBox;

                        string WorkAddressStateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(WorkAddressStateOrProvince))
                        {
                            workAddress.State = WorkAddressStateOrProvince;
                        }

                        string WorkAddressStreet = contact.PhysicalAddresses.WorkAddress.Street;
                        // Street is checked last for the same reason as the home street, so it
                        // takes precedence over the combined Address.
                        if (!string.IsNullOrEmpty(WorkAddressStreet))
                        {
                            workAddress.Street = WorkAddressStreet;
                        }

                        //other Address

                        string OtherAddress = contact.PhysicalAddresses.OtherAddress.Address;
                        // The other address repeats the work pattern, with the combined Address
                        // first and Street overriding it.
                        if (!string.IsNullOrEmpty(OtherAddress))
                        {
                            otherAddress.Street = OtherAddress;
                        }

                        string OtherAddressCity = contact.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(OtherAddressCity))
                        {
                            otherAddress.City = OtherAddressCity;
                        }

                        string OtherAddressCountry = contact.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(OtherAddressCountry))
                        {
                            otherAddress.CountryOrRegion = OtherAddressCountry;
                        }

                        string OtherAddressCountryCode = contact.PhysicalAddresses.OtherAddress.CountryCode;

                        string OtherAddressPostalCode = contact.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(OtherAddressPostalCode))
                        {
                            otherAddress.PostalCode = OtherAddressPostalCode;
                        }

                        string OtherAddressPostOfficeBox = contact.PhysicalAddresses.OtherAddress.PostOfficeBox;

                        string OtherAddressStateOrProvince = contact.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(OtherAddressStateOrProvince))
                        {
                            otherAddress.State = OtherAddressStateOrProvince;
                        }

                        string OtherAddressStreet = contact.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(OtherAddressStreet))
                        {
                            otherAddress.Street = OtherAddressStreet;
                        }

                        // All three entries are stored even when none of their fields were filled.
                        // A contact that reaches this point therefore always carries Home,
                        // Business and Other address entries.
                        outlookContact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddress;
                        outlookContact.PhysicalAddresses[PhysicalAddressKey.Business] = workAddress;
                        outlookContact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddress;

                    }

                    catch
                    {

                    }
                    //electronic address emails
                    try
                    {
                        // A slot counts as found when either its display name or its address is
                        // non-empty. A name without an address still fills the slot, and a slot
                        // with neither is left unset.
                        bool email1Found = false;
                        string email1Name = contact.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(email1Name))
                        {
                            email1.Name = email1Name;
                            email1Found=true;
                        }

                        string email1Address = contact.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(email1Address))
                        {
                            email1.Address = email1Address;
                            email1Found = true;
                        }

                        bool email2Found = false;
                        string email2Name = contact.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(email2Name))
                        {
                            email2.Name = email2Name;
                            email2Found = true;
                        }

                        string email2Address = contact.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(email2Address))
                        {
                            email2.Address = email2Address;
                            email2Found = true;
                        }


                        bool email3Found = false;
                        string email3Name = contact.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(email3Name))
                        {
                            email3.Name = email3Name;
                            email3Found = true;
                        }

                        string email3Address = contact.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(email3Address))
                        {
                            email3.Address = email3Address;
                            email3Found = true;
                        }


                        // Only found slots are written. For example, if Email1 and Email3 have
                        // data and Email2 is blank, keys 1 and 3 are set and key 2 is not touched.
                        if (email1Found)
                        {
                            outlookContact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                        }

                        if (email2Found)
                        {
                            outlookContact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;

                        }

                        if (email3Found)
                        {
                            outlookContact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;

                        }
                    }
                    catch
                    {

                    }
                    //telephone numbers
                    //Fax numbers
                    try
                    {

                        // Each phone number is written only when non-empty. The indexer assignment
                        // means each key holds a single value.
                        string AssistantPhone = contact.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(AssistantPhone))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = AssistantPhone;

                        }

                        string BusinessPhone2 = contact.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(BusinessPhone2))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = BusinessPhone2;

                        }

                        string BusinessPhone = contact.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(BusinessPhone))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = BusinessPhone;

                        }

                        string CallBack = contact.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(CallBack))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.Callback] = CallBack;

                        }


                        // The two fax numbers come from ElectronicAddresses rather than
                        // Telephones, and they are stored in the same PhoneNumbers collection
                        // under fax keys.
                        string FaxNumber = contact.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(FaxNumber))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.HomeFax] = FaxNumber;

                        }

                        string Fax2 = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(Fax2))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.BusinessFax] = Fax2;

                        }


                        string CarPhone = contact.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(CarPhone))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.CarPhone] = CarPhone;

                        }

                        string CompanyMain = contact.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(CompanyMain))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = CompanyMain;

                        }

                        string HomePhone2 = contact.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(HomePhone2))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.HomePhone2] = HomePhone2;

                        }

                        string HomePhone = contact.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(HomePhone))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.HomePhone] = HomePhone;

                        }

                        string ISDN = contact.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(ISDN))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.Isdn] = ISDN;

                        }

                        string Mobile = contact.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(Mobile))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.MobilePhone] = Mobile;

                        }

                        string OtherPhone = contact.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(OtherPhone))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = OtherPhone;

                        }

                        string Pager = contact.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(Pager))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.Pager] = Pager;

                        }

                        string Primary = contact.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(Primary))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = Primary;

                        }

                        string Radio = contact.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(Radio))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.RadioPhone] = Radio;

                        }

                        string Telex = contact.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(Telex))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.Telex] = Telex;

                        }

                        string TTYTDD = contact.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(TTYTDD))
                        {

                            outlookContact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = TTYTDD;

                        }

                        // Initials, nickname and body share the phone block's try, so an exception
                        // in any lookup above also skips these three.
                        string Initials = contact.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(Initials))
                        {

                            outlookContact.Initials = Initials;

                        }

                        string NickName = contact.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(NickName))
                        {
                            outlookContact.NickName = NickName;
                        }

                        string v = contact.Body;
                        if (!string.IsNullOrEmpty(v))
                        {
                            outlookContact.Body = v;
                        }
                    }
                    catch { }

                    // Save runs even when earlier blocks failed, so a partly filled contact can
                    // still be created. Only a failed save is shown to the user.
                    try
                    {
                        outlookContact.Save(folderID);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }


                }
            }

            catch (Exception ex)
            {
                // Reached for failures outside the inner blocks, such as reading the display name.
                // The message is shown and no contact is saved.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Copies body, attachments, subject, location and the start/end times of a MAPI calendar
        /// item into an EWS Appointment, then saves it. A failed save is shown; other failures are
        /// ignored, including errors in the outer block.
        /// </summary>
        private void ExportAppointment(FolderId folderID, MapiCalendar appointment)
        {
            try
            {
                // The appointment is built before the null check. A null calendar item leaves it
                // unsaved and discarded.
                Appointment outlookAppointment = new Appointment(exchangeService);
                if (appointment != null)
                {
                    try
                    {
                        // Body is copied first. If it or the attachment loop throws past the
                        // per-attachment try, Start, Subject, Location and End are not copied, but
                        // Save below still runs.
                        outlookAppointment.Body = appointment.Body;

                        if (appointment.Attachments.Count > 0)
                        {
                            foreach (MapiAttachment oAtt in appointment.Attachments)
                            {
                                    try
                                    {
                                       // Each attachment gets its own try, so one that fails is
                                       // dropped and the rest are still added. FileName and
                                       // BinaryData are passed as they come.
                                       outlookAppointment.Attachments.AddFileAttachment(oAtt.FileName, oAtt.BinaryData);
                                    }
                                    catch
                                    {
                                    }
                            }
                        }

                        // Start and End are copied straight from the MAPI dates, with no
                        // conversion in this method.
                        outlookAppointment.Start = appointment.StartDate;
                        outlookAppointment.Subject = appointment.Subject;
                        outlookAppointment.Location = appointment.Location;

                        outlookAppointment.End = appointment.EndDate;
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Save is attempted however much of the copy above succeeded. Only a
                        // failure here reaches the user.
                        outlookAppointment.Save(folderID);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies a MAPI task's body, attachments, subject, start date and due date into an EWS
        /// Task and saves it. A null task creates nothing; a failed save is shown, and every other
        /// failure is ignored.
        /// </summary>
        private void ExportTask(FolderId folderID, MapiTask task)
        {
            try
            {
                // The null check comes before construction, so no EWS Task is created for a null
                // input.
                if (task != null)
                {
                    Microsoft.Exchange.WebServices.Data.Task taskObj = new Microsoft.Exchange.WebServices.Data.Task(exchangeService);
                    try
                    {
                        // If Body or the attachment loop throws, start date, subject and due date
                        // are skipped, and the task is still saved with what was set.
                        taskObj.Body = task.Body;

                        if (task.Attachments.Count > 0)
                        {
                            foreach (MapiAttachment oAtt in task.Attachments)
                            {
                                try
                                {
                                    // A failing attachment is skipped without notice, and the loop
                                    // continues with the next one.
                                    taskObj.Attachments.AddFileAttachment(oAtt.FileName, oAtt.BinaryData);
                                }
                                catch
                                {
                                }
                            }
                        }

                        taskObj.StartDate = task.StartDate;
                        taskObj.Subject = task.Subject;
                        // DueDate is copied last, so an error on StartDate or Subject leaves it
                        // unset.
                        taskObj.DueDate = task.DueDate;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Save runs even after a partial copy. Its error is the only one this
                        // method shows.
                        taskObj.Save(folderID);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Starts an export by opening the export dialog modally, once at least one folder under
        /// the tree's first root is checked.
        /// </summary>
        private void OnExportButtonClick(object sender, EventArgs e)
        {
            // An empty tree returns at once, without resetting cancelRequested or showing any
            // message.
            if (folderTree.Nodes.Count == 0)
            {
                return;
            }
            // The cancel flag is reset before the selection check, so a cancel from an earlier run
            // does not carry into this dialog.
            cancelRequested = false;
            // Only the children of the first root node are passed to CountCheckedNodes. A result
            // of zero stops here with an alert.
            if (CountCheckedNodes(folderTree.Nodes[0].Nodes) == 0)
            {
                MessageBox.Show("Select at least one folder.", "Alert");
                return;
            }
            ExportToOffice365 obj = new ExportToOffice365();
            obj.StartPosition = FormStartPosition.CenterParent;
            // Both exportServerName and the dialog's server_type are set before the dialog opens,
            // so anything that reads them during the export sees these values.
            exportServerName = "";
            obj.server_type = "office365";
            // The starter receives the dialog and this form before it subscribes, so its
            // OnFormClosed handler can use both when the dialog closes.
            ExportWorkerStarter starter = new ExportWorkerStarter();
            starter.Exporter = obj;
            starter.Owner = this;
            obj.FormClosed += starter.OnFormClosed;

            obj.FormClosed += delegate (object sender1, FormClosedEventArgs e1)
            {
                if (cancelRequested && !obj.backbtnclick)
                {
                }
            };
            // ShowDialog is modal and returns only after the dialog has closed, by which time the
            // FormClosed handlers above have run.
            obj.ShowDialog();
        }
        /// <summary>
        /// Tree nodes' image indices refer to entries in this list, so it has to be assigned before
        /// those indices are used for display.
        /// </summary>
        private void AssignTreeImageList()
        {
            folderTree.ImageList = imageList;
        }
        /// <summary>
        /// The result of software_activation decides both activationMessage ("vpc" or "vpm") and
        /// the window title. ShowTrailMessageAndDisableTree reads that field later.
        /// </summary>
        private void UpdateActivationTitle()
        {
                if (software_activation() )
                {
                try
                {
                    activationMessage = "vpc";
                    this.Text = "LorronoPST™ XPRESS - 2.0";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
                else
                {
                try
                {
                    // This value is the only one ShowTrailMessageAndDisableTree compares against
                    // to show its notice.
                    activationMessage = "vpm";
                    this.Text = "Xpress Trail V2.0";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }

        }
        /// <summary>
        /// Blocks style shows determinate progress based on the bar's value, in contrast to the
        /// marquee style set further down.
        /// </summary>
        private void SetProgressBlocksStyle()
        {
            progressForm.ProgressStyle = ProgressBarStyle.Blocks;
        }
        private void DisableTree()
        {
            folderTree.Enabled = false;
        }
        /// <summary>
        /// ExpandAll opens every node at every depth after the tree is re-enabled.
        /// </summary>
        private void EnableAndExpandTree()
        {
            folderTree.Enabled = true;
            folderTree.ExpandAll();
        }
        /// <summary>
        /// Only "vpm" fills the progress form's notice text. Any other value, including one that
        /// was never set, clears it. The tree is disabled in either case.
        /// </summary>
        private void ShowTrailMessageAndDisableTree()
        {
            if (activationMessage == "vpm")
            {
                progressForm.trailMessage1 = "This trail is unregistered copy so maximum only 10 folders";
            }
            else
            {
                progressForm.trailMessage1 = "";
            }
            folderTree.Enabled = false;
        }
        /// <summary>
        /// BeginUpdate suppresses tree repainting until EndTreeUpdate is called, so the two calls
        /// have to be paired around bulk node changes.
        /// </summary>
        private void BeginTreeUpdate()
        {
            folderTree.BeginUpdate();
        }
        /// <summary>
        /// EndUpdate resumes drawing and shows all the node changes made since BeginTreeUpdate.
        /// </summary>
        private void EndTreeUpdate()
        {
            folderTree.EndUpdate();
        }
        /// <summary>
        /// Marquee style animates without a value, for stretches where progress cannot be measured.
        /// </summary>
        private void SetProgressMarqueeStyle()
        {
            progressForm.ProgressStyle = ProgressBarStyle.Marquee;
        }
    }
}
