/*
 * Builds a sign-in dialog that creates an EWS ExchangeService from the typed e-mail and password.
 * It points the service at the Office 365 endpoint when server_type is "office365", then tests the
 * credentials by binding the Inbox. On success it keeps the service in Return_exchservices, clears
 * CancelProcess and closes. On any exception it shows the message and stays open for another try.
 * Back closes with backbtnclick set, so the caller can tell it from a title-bar close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace QuabeNex
{
    /// <summary>
    /// Signs in to the mailbox the checked folders are uploaded to. CancelProcess stays true
    /// unless Connect signed in; then Return_exchservices holds the service.
    /// </summary>
    public partial class ExportToOffice365 : Form
    {
        /// <summary>
        /// Compared case-sensitively with "office365". Any other value, including null, leaves the
        /// service's Url unset.
        /// </summary>
        public string server_type;
        /// <summary>
        /// Only Back sets this, and nothing here resets it. A title-bar close leaves it false while
        /// CancelProcess stays true.
        /// </summary>
        public bool backbtnclick;
        public bool CancelProcess = true;
        /// <summary>
        /// Stays null until a Connect succeeds, so callers should check CancelProcess before using
        /// it.
        /// </summary>
        public ExchangeService Return_exchservices;
        private Label emailLabel;
        private TextBox txtEmail;
        private Label passwordLabel;
        private TextBox txtPassword;
        private Label resultLabel;
        private Button btnConnect;
        private Button btnBack;

        public ExportToOffice365()
        {
            emailLabel = new Label { Location = new Point(12, 15), Size = new Size(90, 18), Text = "E-mail:" };
            txtEmail = new TextBox { Location = new Point(105, 12), Size = new Size(367, 22), Name = "txtEmail" };
            passwordLabel = new Label { Location = new Point(12, 45), Size = new Size(90, 18), Text = "Password:" };
            txtPassword = new TextBox { Location = new Point(105, 42), Size = new Size(367, 22), Name = "txtPassword", PasswordChar = '*' };
            resultLabel = new Label { Location = new Point(12, 72), Size = new Size(460, 36), Name = "resultLabel", ForeColor = Color.Brown };
            btnConnect = new Button { Location = new Point(316, 114), Size = new Size(75, 25), Name = "btnConnect", Text = "Connect" };
            btnBack = new Button { Location = new Point(397, 114), Size = new Size(75, 25), Name = "btnBack", Text = "Back" };
            btnConnect.Click += new EventHandler(this.btnConnect_Click);
            btnBack.Click += new EventHandler(this.btnBack_Click);
            Controls.AddRange(new Control[] { emailLabel, txtEmail, passwordLabel, txtPassword, resultLabel, btnConnect, btnBack });
            AcceptButton = btnConnect;
            ClientSize = new Size(484, 151);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportToOffice365";
            Text = "Export to Office 365";
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                ExchangeService service = new ExchangeService();
                // The e-mail is trimmed but the password is not, so leading or trailing spaces in
                // a password are sent as typed.
                service.Credentials = new WebCredentials(txtEmail.Text.Trim(), txtPassword.Text);
                if (server_type == "office365")
                {
                    service.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                }
                // Binding the Inbox proves the sign-in.
                Folder.Bind(service, WellKnownFolderName.Inbox);
                // Assigned only after Bind returned, so a failed sign-in never leaves a
                // half-tested service here.
                Return_exchservices = service;
                CancelProcess = false;
                Close();
            }
            catch (Exception ex)
            {
                // Nothing else changes on failure, so CancelProcess stays true and the dialog
                // remains open for a retry.
                resultLabel.Text = ex.Message;
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Setting CancelProcess as well keeps Back reading as a cancel to any caller that
            // checks only that field.
            backbtnclick = true;
            CancelProcess = true;
            Close();
        }
    }
}
