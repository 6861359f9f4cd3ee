/*
 * Shows a fixed-size About dialog with product, registration and notice sections, whose control
 * names and texts are fetched from StringTable by number. Callers store a registration state, a
 * license and an activation code through the setter methods. When the form loads, it compares the
 * stored state with a looked-up string. On a match it fills the serial and status labels from the
 * license; otherwise it shows a different status text. Clicking the registration status label or
 * the info label disables this dialog, opens a modal ActivationForm, and hands the dialog to a
 * per-click context object that re-enables it when that form closes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuabeNex;
using System.Resources;

namespace AboutDialog
{
	internal class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButton;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label registrationCaptionLabel;
		private System.Windows.Forms.Label registrationStatusLabel;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.GroupBox registrationGroupBox;
		private System.Windows.Forms.GroupBox productGroupBox;
		private System.Windows.Forms.Label productCaptionLabel;
		private System.Windows.Forms.Label productLabel;
		private System.Windows.Forms.Label publisherCaptionLabel;
		private System.Windows.Forms.Label versionCaptionLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label spacerLabel;
		private System.Windows.Forms.Label websiteCaptionLabel;
		private System.Windows.Forms.Label contactCaptionLabel;
		private System.Windows.Forms.LinkLabel websiteLinkLabel;
		private System.Windows.Forms.LinkLabel contactLinkLabel;
		private System.Windows.Forms.Label footerLabel;
		private System.Windows.Forms.GroupBox noticeGroupBox;
		private System.Windows.Forms.Label noticeLabel;
		private System.Windows.Forms.Label serialCaptionLabel;
		private System.Windows.Forms.Label statusCaptionLabel;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label serialLabel;
		private System.Windows.Forms.Label publisherLabel;
		private string infoText;
		/// <summary>
		/// Read only in AboutForm_Load, so it must be set before the form is shown to affect the
		/// labels.
		/// </summary>
		private string registrationState;
		/// <summary>
		/// Supplies serial_no and STATUS to the registration labels, and only when the state
		/// matches and the license is non-null.
		/// </summary>
		private QuabeNex.Lisense license;
		private string activationCode;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on explicit disposal, not on the finalizer
			// path.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			this.okButton = new System.Windows.Forms.Button();
			this.registrationCaptionLabel = new System.Windows.Forms.Label();
			this.registrationStatusLabel = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.registrationGroupBox = new System.Windows.Forms.GroupBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.serialLabel = new System.Windows.Forms.Label();
			this.statusCaptionLabel = new System.Windows.Forms.Label();
			this.serialCaptionLabel = new System.Windows.Forms.Label();
			this.productGroupBox = new System.Windows.Forms.GroupBox();
			this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
			this.publisherLabel = new System.Windows.Forms.Label();
			this.spacerLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.websiteCaptionLabel = new System.Windows.Forms.Label();
			this.productLabel = new System.Windows.Forms.Label();
			this.contactLinkLabel = new System.Windows.Forms.LinkLabel();
			this.publisherCaptionLabel = new System.Windows.Forms.Label();
			this.versionCaptionLabel = new System.Windows.Forms.Label();
			this.productCaptionLabel = new System.Windows.Forms.Label();
			this.contactCaptionLabel = new System.Windows.Forms.Label();
			this.footerLabel = new System.Windows.Forms.Label();
			this.noticeGroupBox = new System.Windows.Forms.GroupBox();
			this.noticeLabel = new System.Windows.Forms.Label();
			this.registrationGroupBox.SuspendLayout();
			this.productGroupBox.SuspendLayout();
			this.noticeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.okButton.Location = new System.Drawing.Point(193, 430);
			this.okButton.Name = StringTable.StringTable.Get(32364);
			this.okButton.Size = new System.Drawing.Size(72, 32);
			this.okButton.TabIndex = 24;
			this.okButton.Text = StringTable.StringTable.Get(32384);
			this.okButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// registrationCaptionLabel
			// 
			this.registrationCaptionLabel.AutoSize = true;
			this.registrationCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.registrationCaptionLabel.Location = new System.Drawing.Point(16, 24);
			this.registrationCaptionLabel.Name = StringTable.StringTable.Get(1514);
			this.registrationCaptionLabel.Size = new System.Drawing.Size(108, 18);
			this.registrationCaptionLabel.TabIndex = 25;
			this.registrationCaptionLabel.Text = StringTable.StringTable.Get(32436);
			// 
			// registrationStatusLabel
			// 
			this.registrationStatusLabel.AutoSize = true;
			this.registrationStatusLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.registrationStatusLabel.ForeColor = System.Drawing.Color.Brown;
			this.registrationStatusLabel.Location = new System.Drawing.Point(160, 24);
			this.registrationStatusLabel.Name = StringTable.StringTable.Get(1472);
			this.registrationStatusLabel.Size = new System.Drawing.Size(88, 18);
			this.registrationStatusLabel.TabIndex = 26;
			this.registrationStatusLabel.Text = StringTable.StringTable.Get(32474);
			this.registrationStatusLabel.Click += new System.EventHandler(this.ShowActivation_Click);
			// 
			// infoLabel
			// 
			this.infoLabel.AutoSize = true;
			this.infoLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.infoLabel.ForeColor = System.Drawing.Color.Blue;
			this.infoLabel.Location = new System.Drawing.Point(160, 40);
			this.infoLabel.Name = StringTable.StringTable.Get(17056);
			this.infoLabel.Size = new System.Drawing.Size(0, 18);
			this.infoLabel.TabIndex = 30;
			this.infoLabel.Click += new System.EventHandler(this.ShowActivationAlternate_Click);
			// 
			// registrationGroupBox
			// 
			this.registrationGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.registrationGroupBox.Controls.Add(this.statusLabel);
			this.registrationGroupBox.Controls.Add(this.serialLabel);
			this.registrationGroupBox.Controls.Add(this.statusCaptionLabel);
			this.registrationGroupBox.Controls.Add(this.serialCaptionLabel);
			this.registrationGroupBox.Controls.Add(this.infoLabel);
			this.registrationGroupBox.Controls.Add(this.registrationStatusLabel);
			this.registrationGroupBox.Controls.Add(this.registrationCaptionLabel);
			this.registrationGroupBox.Font = new System.Drawing.Font(StringTable.StringTable.Get(32506), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.registrationGroupBox.Location = new System.Drawing.Point(8, 184);
			this.registrationGroupBox.Name = StringTable.StringTable.Get(31280);
			this.registrationGroupBox.Size = new System.Drawing.Size(472, 96);
			this.registrationGroupBox.TabIndex = 31;
			this.registrationGroupBox.TabStop = false;
			this.registrationGroupBox.Text = StringTable.StringTable.Get(32536);
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.statusLabel.Location = new System.Drawing.Point(160, 72);
			this.statusLabel.Name = StringTable.StringTable.Get(1366);
			this.statusLabel.Size = new System.Drawing.Size(16, 18);
			this.statusLabel.TabIndex = 37;
			this.statusLabel.Text = StringTable.StringTable.Get(32578);
			// 
			// serialLabel
			// 
			this.serialLabel.AutoSize = true;
			this.serialLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.serialLabel.Location = new System.Drawing.Point(160, 48);
			this.serialLabel.Name = StringTable.StringTable.Get(1738);
			this.serialLabel.Size = new System.Drawing.Size(16, 18);
			this.serialLabel.TabIndex = 36;
			this.serialLabel.Text = StringTable.StringTable.Get(32578);
			// 
			// statusCaptionLabel
			// 
			this.statusCaptionLabel.AutoSize = true;
			this.statusCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.statusCaptionLabel.Location = new System.Drawing.Point(16, 72);
			this.statusCaptionLabel.Name = StringTable.StringTable.Get(32586);
			this.statusCaptionLabel.Size = new System.Drawing.Size(101, 18);
			this.statusCaptionLabel.TabIndex = 35;
			this.statusCaptionLabel.Text = StringTable.StringTable.Get(32604);
			// 
			// serialCaptionLabel
			// 
			this.serialCaptionLabel.AutoSize = true;
			this.serialCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.serialCaptionLabel.Location = new System.Drawing.Point(16, 48);
			this.serialCaptionLabel.Name = StringTable.StringTable.Get(32640);
			this.serialCaptionLabel.Size = new System.Drawing.Size(69, 18);
			this.serialCaptionLabel.TabIndex = 34;
			this.serialCaptionLabel.Text = StringTable.StringTable.Get(32658);
			// 
			// productGroupBox
			// 
			this.productGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.productGroupBox.Controls.Add(this.websiteLinkLabel);
			this.productGroupBox.Controls.Add(this.publisherLabel);
			this.productGroupBox.Controls.Add(this.spacerLabel);
			this.productGroupBox.Controls.Add(this.versionLabel);
			this.productGroupBox.Controls.Add(this.websiteCaptionLabel);
			this.productGroupBox.Controls.Add(this.productLabel);
			this.productGroupBox.Controls.Add(this.contactLinkLabel);
			this.productGroupBox.Controls.Add(this.publisherCaptionLabel);
			this.productGroupBox.Controls.Add(this.versionCaptionLabel);
			this.productGroupBox.Controls.Add(this.productCaptionLabel);
			this.productGroupBox.Controls.Add(this.contactCaptionLabel);
			this.productGroupBox.Font = new System.Drawing.Font(StringTable.StringTable.Get(32506), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.productGroupBox.Location = new System.Drawing.Point(8, 8);
			this.productGroupBox.Name = StringTable.StringTable.Get(32684);
			this.productGroupBox.Size = new System.Drawing.Size(472, 167);
			this.productGroupBox.TabIndex = 32;
			this.productGroupBox.TabStop = false;
			this.productGroupBox.Text = StringTable.StringTable.Get(32706);
			// 
			// websiteLinkLabel
			// 
			this.websiteLinkLabel.AutoSize = true;
			this.websiteLinkLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.websiteLinkLabel.ForeColor = System.Drawing.Color.Black;
			this.websiteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.websiteLinkLabel.LinkColor = System.Drawing.Color.Black;
			this.websiteLinkLabel.Location = new System.Drawing.Point(184, 139);
			this.websiteLinkLabel.Name = StringTable.StringTable.Get(32754);
			this.websiteLinkLabel.Size = new System.Drawing.Size(204, 18);
			this.websiteLinkLabel.TabIndex = 39;
			this.websiteLinkLabel.TabStop = true;
			this.websiteLinkLabel.Text = StringTable.StringTable.Get(32778);
			this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebsiteLinkLabel_LinkClicked);
			// 
			// publisherLabel
			// 
			this.publisherLabel.AutoSize = true;
			this.publisherLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.publisherLabel.ForeColor = System.Drawing.Color.Black;
			this.publisherLabel.Location = new System.Drawing.Point(184, 77);
			this.publisherLabel.Name = StringTable.StringTable.Get(32844);
			this.publisherLabel.Size = new System.Drawing.Size(199, 18);
			this.publisherLabel.TabIndex = 34;
			this.publisherLabel.Text = StringTable.StringTable.Get(32862);
			// 
			// spacerLabel
			// 
			this.spacerLabel.AutoSize = true;
			this.spacerLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.spacerLabel.ForeColor = System.Drawing.Color.Black;
			this.spacerLabel.Location = new System.Drawing.Point(136, 64);
			this.spacerLabel.Name = StringTable.StringTable.Get(32930);
			this.spacerLabel.Size = new System.Drawing.Size(0, 18);
			this.spacerLabel.TabIndex = 32;
			// 
			// versionLabel
			// 
			this.versionLabel.AutoSize = true;
			this.versionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.versionLabel.ForeColor = System.Drawing.Color.Black;
			this.versionLabel.Location = new System.Drawing.Point(184, 50);
			this.versionLabel.Name = StringTable.StringTable.Get(32948);
			this.versionLabel.Size = new System.Drawing.Size(27, 18);
			this.versionLabel.TabIndex = 31;
			this.versionLabel.Text = StringTable.StringTable.Get(32966);
			// 
			// websiteCaptionLabel
			// 
			this.websiteCaptionLabel.AutoSize = true;
			this.websiteCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.websiteCaptionLabel.ForeColor = System.Drawing.Color.Black;
			this.websiteCaptionLabel.Location = new System.Drawing.Point(16, 139);
			this.websiteCaptionLabel.Name = StringTable.StringTable.Get(32976);
			this.websiteCaptionLabel.Size = new System.Drawing.Size(63, 18);
			this.websiteCaptionLabel.TabIndex = 31;
			this.websiteCaptionLabel.Text = StringTable.StringTable.Get(32994);
			// 
			// productLabel
			// 
			this.productLabel.AutoSize = true;
			this.productLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.productLabel.ForeColor = System.Drawing.Color.Black;
			this.productLabel.Location = new System.Drawing.Point(184, 24);
			this.productLabel.Name = StringTable.StringTable.Get(33016);
			this.productLabel.Size = new System.Drawing.Size(172, 18);
			this.productLabel.TabIndex = 30;
			this.productLabel.Text = StringTable.StringTable.Get(33034);
			// 
			// contactLinkLabel
			// 
			this.contactLinkLabel.AutoSize = true;
			this.contactLinkLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.contactLinkLabel.ForeColor = System.Drawing.Color.Black;
			this.contactLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.contactLinkLabel.LinkColor = System.Drawing.Color.Black;
			this.contactLinkLabel.Location = new System.Drawing.Point(184, 106);
			this.contactLinkLabel.Name = StringTable.StringTable.Get(33088);
			this.contactLinkLabel.Size = new System.Drawing.Size(181, 18);
			this.contactLinkLabel.TabIndex = 35;
			this.contactLinkLabel.TabStop = true;
			this.contactLinkLabel.Text = StringTable.StringTable.Get(13978);
			// 
			// publisherCaptionLabel
			// 
			this.publisherCaptionLabel.AutoSize = true;
			this.publisherCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.publisherCaptionLabel.ForeColor = System.Drawing.Color.Black;
			this.publisherCaptionLabel.Location = new System.Drawing.Point(16, 77);
			this.publisherCaptionLabel.Name = StringTable.StringTable.Get(33112);
			this.publisherCaptionLabel.Size = new System.Drawing.Size(113, 18);
			this.publisherCaptionLabel.TabIndex = 28;
			this.publisherCaptionLabel.Text = StringTable.StringTable.Get(33128);
			// 
			// versionCaptionLabel
			// 
			this.versionCaptionLabel.AutoSize = true;
			this.versionCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.versionCaptionLabel.ForeColor = System.Drawing.Color.Black;
			this.versionCaptionLabel.Location = new System.Drawing.Point(16, 50);
			this.versionCaptionLabel.Name = StringTable.StringTable.Get(1244);
			this.versionCaptionLabel.Size = new System.Drawing.Size(60, 18);
			this.versionCaptionLabel.TabIndex = 27;
			this.versionCaptionLabel.Text = StringTable.StringTable.Get(33162);
			// 
			// productCaptionLabel
			// 
			this.productCaptionLabel.AutoSize = true;
			this.productCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.productCaptionLabel.ForeColor = System.Drawing.Color.Black;
			this.productCaptionLabel.Location = new System.Drawing.Point(16, 24);
			this.productCaptionLabel.Name = StringTable.StringTable.Get(17072);
			this.productCaptionLabel.Size = new System.Drawing.Size(97, 18);
			this.productCaptionLabel.TabIndex = 26;
			this.productCaptionLabel.Text = StringTable.StringTable.Get(33184);
			// 
			// contactCaptionLabel
			// 
			this.contactCaptionLabel.AutoSize = true;
			this.contactCaptionLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.contactCaptionLabel.ForeColor = System.Drawing.Color.Black;
			this.contactCaptionLabel.Location = new System.Drawing.Point(16, 106);
			this.contactCaptionLabel.Name = StringTable.StringTable.Get(33216);
			this.contactCaptionLabel.Size = new System.Drawing.Size(99, 18);
			this.contactCaptionLabel.TabIndex = 27;
			this.contactCaptionLabel.Text = StringTable.StringTable.Get(33234);
			// 
			// footerLabel
			// 
			this.footerLabel.AutoSize = true;
			this.footerLabel.BackColor = System.Drawing.Color.Transparent;
			this.footerLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(2166), 8.25F);
			this.footerLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.footerLabel.Location = new System.Drawing.Point(8, 409);
			this.footerLabel.Name = StringTable.StringTable.Get(33268);
			this.footerLabel.Size = new System.Drawing.Size(381, 13);
			this.footerLabel.TabIndex = 35;
			this.footerLabel.Text = StringTable.StringTable.Get(33286);
			// 
			// noticeGroupBox
			// 
			this.noticeGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.noticeGroupBox.Controls.Add(this.noticeLabel);
			this.noticeGroupBox.Font = new System.Drawing.Font(StringTable.StringTable.Get(32506), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.noticeGroupBox.Location = new System.Drawing.Point(8, 293);
			this.noticeGroupBox.Name = StringTable.StringTable.Get(33448);
			this.noticeGroupBox.Size = new System.Drawing.Size(472, 104);
			this.noticeGroupBox.TabIndex = 35;
			this.noticeGroupBox.TabStop = false;
			this.noticeGroupBox.Text = StringTable.StringTable.Get(33470);
			// 
			// noticeLabel
			// 
			this.noticeLabel.Font = new System.Drawing.Font(StringTable.StringTable.Get(32394), 9.75F);
			this.noticeLabel.Location = new System.Drawing.Point(8, 19);
			this.noticeLabel.Name = StringTable.StringTable.Get(33490);
			this.noticeLabel.Size = new System.Drawing.Size(464, 80);
			this.noticeLabel.TabIndex = 0;
			this.noticeLabel.Text = resources.GetString(StringTable.StringTable.Get(33508));
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(489, 474);
			this.Controls.Add(this.footerLabel);
			this.Controls.Add(this.noticeGroupBox);
			this.Controls.Add(this.productGroupBox);
			this.Controls.Add(this.registrationGroupBox);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.StringTable.Get(1936))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.StringTable.Get(33536);
			this.Padding = new System.Windows.Forms.Padding(9);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = StringTable.StringTable.Get(33536);
			this.Load += new System.EventHandler(this.AboutForm_Load);
			this.registrationGroupBox.ResumeLayout(false);
			this.registrationGroupBox.PerformLayout();
			this.productGroupBox.ResumeLayout(false);
			this.productGroupBox.PerformLayout();
			this.noticeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// Stores the string that AboutForm_Load compares with a StringTable entry.
		/// </summary>
		public void SetRegistrationState(string value)
		{
			registrationState = value;
		}
		public string GetRegistrationState()
		{
			return registrationState;
		}
		public void SetLicense(QuabeNex.Lisense value)
		{
			license = value;
		}
		public QuabeNex.Lisense GetLicense()
		{
			return license;
		}
		public void SetActivationCode(string value)
		{
			activationCode = value;
		}
		public string GetActivationCode()
		{
			return activationCode;
		}
		public AboutForm()
		{
			infoText = "";
			this.InitializeComponent();
			if (this.GetLicense() != null)
			{
				this.Text = GetLicense().Product;
			}
		}
		/// <summary>
		/// Uses only the first title attribute; if there is none, or its Title is empty, it falls
		/// back to the CodeBase file name without extension, so a CodeBase ending in "App.exe"
		/// yields "App".
		/// </summary>
		public string GetAssemblyTitle()
		{
			// Get all Title attributes on this assembly
			object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			// If there is at least one Title attribute
			if (attributes.Length > 0)
			{
				// Select the first one
				AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
				// If it is not an empty string, return it
				if (titleAttribute.Title != "")
					return titleAttribute.Title;
			}
			// If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
			return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
		}

		public string GetVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		public string GetAssemblyDescription()
		{
			// Get all Description attributes on this assembly
			object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			// If there aren't any Description attributes, return an empty string
			if (attributes.Length == 0)
				return "";
			// If there is a Description attribute, return its value
			return ((AssemblyDescriptionAttribute)attributes[0]).Description;
		}

		public string GetAssemblyProduct()
		{
			// Get all Product attributes on this assembly
			object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			// If there aren't any Product attributes, return an empty string
			if (attributes.Length == 0)
				return "";
			// If there is a Product attribute, return its value
			return ((AssemblyProductAttribute)attributes[0]).Product;
		}

		public string GetAssemblyCopyright()
		{
			// Get all Copyright attributes on this assembly
			object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			// If there aren't any Copyright attributes, return an empty string
			if (attributes.Length == 0)
				return "";
			// If there is a Copyright attribute, return its value
			return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
		}

		public string GetAssemblyCompany()
		{
			// Get all Company attributes on this assembly
			object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
			// If there aren't any Company attributes, return an empty string
			if (attributes.Length == 0)
				return "";
			// If there is a Company attribute, return its value
			return ((AssemblyCompanyAttribute)attributes[0]).Company;
		}

		#region Buttonevents
		/// <summary>
		/// Overwrites the designer texts of the registration labels according to the stored state.
		/// </summary>
		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			// Any exception while filling the labels is caught and ignored, so the dialog still
			// opens with the texts set by InitializeComponent.
			try
			{
				// String equality with ==, so a null state takes the else branch.
				if (this.GetRegistrationState() == StringTable.StringTable.Get(18070))
				{
					registrationStatusLabel.Text = StringTable.StringTable.Get(33556);
					// On a matching state with no license, only the status caption changes and the
					// serial and status labels keep their designer texts.
					if (this.GetLicense() != null)
					{
						serialLabel.Text = this.GetLicense().serial_no;
						statusLabel.Text = this.GetLicense().STATUS;
					}
					return;
				}
				else
				{
					registrationStatusLabel.Text = StringTable.StringTable.Get(33596);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// The dialog stays disabled until the context's FormClosed handler runs; the context
		/// carries the references that handler needs.
		/// </summary>
		private void ShowActivation_Click(object sender, System.EventArgs e)
		{
			FirstActivationContext context = new FirstActivationContext();
			context.owner = this;
			this.Enabled = false;
			context.activationForm = new QuabeNex.ActivationForm();
			context.activationForm.Owner = this;
			context.activationForm.StartPosition = FormStartPosition.CenterScreen;
			context.activationForm.FormClosed += new FormClosedEventHandler(context.OnActivationFormClosed);
			context.activationForm.ShowDialog();
		}

		/// <summary>
		/// Same flow as ShowActivation_Click, but raised by infoLabel, which has no designer text
		/// and starts with zero width.
		/// </summary>
		private void ShowActivationAlternate_Click(object sender, System.EventArgs e)
		{
			SecondActivationContext context = new SecondActivationContext();
			context.owner = this;
			this.Enabled = false;
			context.activationForm = new QuabeNex.ActivationForm();
			context.activationForm.Owner = this;
			context.activationForm.StartPosition = FormStartPosition.CenterScreen;
			context.activationForm.FormClosed += new FormClosedEventHandler(context.OnActivationFormClosed);
			context.activationForm.ShowDialog();
		}

		private void WebsiteLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Hands a looked-up target to Process.Start, which opens it with the shell.
			System.Diagnostics.Process.Start(StringTable.StringTable.Get(33626));
		}

		/// <summary>
		/// okButton is also the AcceptButton, so pressing Enter reaches this handler too, and its
		/// DialogResult of Cancel is what the form returns when shown modally.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		/// <summary>
		/// Lives for one click: it keeps the owner so the closed handler can re-enable it, then
		/// drops its reference to the activation form.
		/// </summary>
		private sealed class FirstActivationContext
		{
			public QuabeNex.ActivationForm activationForm;
			public AboutForm owner;

			public void OnActivationFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
			{
				owner.Enabled = true;
				activationForm = null;
			}
		}

		/// <summary>
		/// Identical to FirstActivationContext but used by ShowActivationAlternate_Click.
		/// </summary>
		private sealed class SecondActivationContext
		{
			public QuabeNex.ActivationForm activationForm;
			public AboutForm owner;

			public void OnActivationFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
			{
				owner.Enabled = true;
				activationForm = null;
			}
		}
	}
}
