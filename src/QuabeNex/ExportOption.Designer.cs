namespace QuabeNex
{
    partial class ExportOption
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSavePath;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Button btnChooseFolder;
        private System.Windows.Forms.Label lblExportMode;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox pictureBoxHeader;
        private System.Windows.Forms.GroupBox grpExportMode;
        private System.Windows.Forms.RadioButton rdbtnReceivedDate;
        private System.Windows.Forms.RadioButton rbdnewestFirst;
        private System.Windows.Forms.RadioButton rdbtnFrom;
        private System.Windows.Forms.RadioButton rbdlargestFirst;
        private System.Windows.Forms.RadioButton rdbtnOldestFirst;
        private System.Windows.Forms.RadioButton rdbtnSubject;
        private System.Windows.Forms.RadioButton rbdnone1;
        private System.Windows.Forms.RadioButton rbdnone;
        private System.Windows.Forms.RadioButton rdbtnSentDate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOption));
            this.lblSavePath = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.btnChooseFolder = new System.Windows.Forms.Button();
            this.lblExportMode = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
            this.grpExportMode = new System.Windows.Forms.GroupBox();
            this.rbdnone1 = new System.Windows.Forms.RadioButton();
            this.rbdnone = new System.Windows.Forms.RadioButton();
            this.rdbtnSentDate = new System.Windows.Forms.RadioButton();
            this.rdbtnReceivedDate = new System.Windows.Forms.RadioButton();
            this.rbdnewestFirst = new System.Windows.Forms.RadioButton();
            this.rdbtnFrom = new System.Windows.Forms.RadioButton();
            this.rbdlargestFirst = new System.Windows.Forms.RadioButton();
            this.rdbtnOldestFirst = new System.Windows.Forms.RadioButton();
            this.rdbtnSubject = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.grpExportMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSavePath
            // 
            this.lblSavePath.AutoSize = true;
            this.lblSavePath.Location = new System.Drawing.Point(5, 72);
            this.lblSavePath.Name = StringTable.StringTable.Get(1514);
            this.lblSavePath.Size = new System.Drawing.Size(122, 13);
            this.lblSavePath.TabIndex = 0;
            this.lblSavePath.Text = StringTable.StringTable.Get(31014);
            // 
            // txtSavePath
            // 
            this.txtSavePath.Enabled = false;
            this.txtSavePath.Location = new System.Drawing.Point(7, 92);
            this.txtSavePath.Multiline = true;
            this.txtSavePath.Name = StringTable.StringTable.Get(31066);
            this.txtSavePath.Size = new System.Drawing.Size(580, 24);
            this.txtSavePath.TabIndex = 1;
            // 
            // btnChooseFolder
            // 
            this.btnChooseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseFolder.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.StringTable.Get(1642))));
            this.btnChooseFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseFolder.Location = new System.Drawing.Point(490, 122);
            this.btnChooseFolder.Name = StringTable.StringTable.Get(1672);
            this.btnChooseFolder.Size = new System.Drawing.Size(97, 26);
            this.btnChooseFolder.TabIndex = 2;
            this.btnChooseFolder.Text = StringTable.StringTable.Get(14242);
            this.btnChooseFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChooseFolder.UseVisualStyleBackColor = true;
            this.btnChooseFolder.Click += new System.EventHandler(this.btnChooseFolder_Click);
            // 
            // lblExportMode
            // 
            this.lblExportMode.AutoSize = true;
            this.lblExportMode.BackColor = System.Drawing.Color.Transparent;
            this.lblExportMode.Font = new System.Drawing.Font(StringTable.StringTable.Get(31086), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportMode.Location = new System.Drawing.Point(7, 133);
            this.lblExportMode.Name = StringTable.StringTable.Get(1472);
            this.lblExportMode.Size = new System.Drawing.Size(91, 14);
            this.lblExportMode.TabIndex = 23;
            this.lblExportMode.Text = StringTable.StringTable.Get(31104);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.StringTable.Get(31132))));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(319, 286);
            this.btnCancel.Name = StringTable.StringTable.Get(31162);
            this.btnCancel.Size = new System.Drawing.Size(85, 32);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = StringTable.StringTable.Get(14696);
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.StringTable.Get(31180))));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(191, 286);
            this.btnOk.Name = StringTable.StringTable.Get(31224);
            this.btnOk.Size = new System.Drawing.Size(122, 32);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = StringTable.StringTable.Get(31256);
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pictureBoxHeader
            // 
            this.pictureBoxHeader.BackColor = System.Drawing.Color.White;
            this.pictureBoxHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxHeader.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.StringTable.Get(1872))));
            this.pictureBoxHeader.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxHeader.Name = StringTable.StringTable.Get(1910);
            this.pictureBoxHeader.Size = new System.Drawing.Size(599, 59);
            this.pictureBoxHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHeader.TabIndex = 27;
            this.pictureBoxHeader.TabStop = false;
            // 
            // grpExportMode
            // 
            this.grpExportMode.Controls.Add(this.rbdnone1);
            this.grpExportMode.Controls.Add(this.rbdnone);
            this.grpExportMode.Controls.Add(this.rdbtnSentDate);
            this.grpExportMode.Controls.Add(this.rdbtnReceivedDate);
            this.grpExportMode.Controls.Add(this.rbdnewestFirst);
            this.grpExportMode.Controls.Add(this.rdbtnFrom);
            this.grpExportMode.Controls.Add(this.rbdlargestFirst);
            this.grpExportMode.Controls.Add(this.rdbtnOldestFirst);
            this.grpExportMode.Controls.Add(this.rdbtnSubject);
            this.grpExportMode.Location = new System.Drawing.Point(7, 154);
            this.grpExportMode.Name = StringTable.StringTable.Get(31280);
            this.grpExportMode.Size = new System.Drawing.Size(580, 117);
            this.grpExportMode.TabIndex = 28;
            this.grpExportMode.TabStop = false;
            // 
            // rbdnone1
            // 
            this.rbdnone1.AutoSize = true;
            this.rbdnone1.Location = new System.Drawing.Point(425, 83);
            this.rbdnone1.Name = StringTable.StringTable.Get(31302);
            this.rbdnone1.Size = new System.Drawing.Size(86, 17);
            this.rbdnone1.TabIndex = 8;
            this.rbdnone1.Text = StringTable.StringTable.Get(31330);
            this.rbdnone1.UseVisualStyleBackColor = true;
            this.rbdnone1.CheckedChanged += new System.EventHandler(this.rbdnone_CheckedChanged_1);
            // 
            // rbdnone
            // 
            this.rbdnone.AutoSize = true;
            this.rbdnone.Location = new System.Drawing.Point(231, 83);
            this.rbdnone.Name = StringTable.StringTable.Get(31356);
            this.rbdnone.Size = new System.Drawing.Size(95, 17);
            this.rbdnone.TabIndex = 7;
            this.rbdnone.Text = StringTable.StringTable.Get(31384);
            this.rbdnone.UseVisualStyleBackColor = true;
            this.rbdnone.CheckedChanged += new System.EventHandler(this.rbdnone_CheckedChanged);
            // 
            // rdbtnSentDate
            // 
            this.rdbtnSentDate.AutoSize = true;
            this.rdbtnSentDate.Location = new System.Drawing.Point(35, 83);
            this.rdbtnSentDate.Name = StringTable.StringTable.Get(31412);
            this.rdbtnSentDate.Size = new System.Drawing.Size(86, 17);
            this.rdbtnSentDate.TabIndex = 6;
            this.rdbtnSentDate.Text = StringTable.StringTable.Get(31440);
            this.rdbtnSentDate.UseVisualStyleBackColor = true;
            this.rdbtnSentDate.CheckedChanged += new System.EventHandler(this.rdbtnSentDate_CheckedChanged);
            // 
            // rdbtnReceivedDate
            // 
            this.rdbtnReceivedDate.AutoSize = true;
            this.rdbtnReceivedDate.Location = new System.Drawing.Point(425, 53);
            this.rdbtnReceivedDate.Name = StringTable.StringTable.Get(31468);
            this.rdbtnReceivedDate.Size = new System.Drawing.Size(93, 17);
            this.rdbtnReceivedDate.TabIndex = 5;
            this.rdbtnReceivedDate.Text = StringTable.StringTable.Get(31496);
            this.rdbtnReceivedDate.UseVisualStyleBackColor = true;
            this.rdbtnReceivedDate.CheckedChanged += new System.EventHandler(this.rdbtnReceivedDate_CheckedChanged);
            // 
            // rbdnewestFirst
            // 
            this.rbdnewestFirst.AutoSize = true;
            this.rbdnewestFirst.Location = new System.Drawing.Point(425, 19);
            this.rbdnewestFirst.Name = StringTable.StringTable.Get(31526);
            this.rbdnewestFirst.Size = new System.Drawing.Size(87, 17);
            this.rbdnewestFirst.TabIndex = 4;
            this.rbdnewestFirst.Text = StringTable.StringTable.Get(31554);
            this.rbdnewestFirst.UseVisualStyleBackColor = true;
            this.rbdnewestFirst.CheckedChanged += new System.EventHandler(this.rbdnewestFirst_CheckedChanged);
            // 
            // rdbtnFrom
            // 
            this.rdbtnFrom.AutoSize = true;
            this.rdbtnFrom.Location = new System.Drawing.Point(231, 52);
            this.rdbtnFrom.Name = StringTable.StringTable.Get(31580);
            this.rdbtnFrom.Size = new System.Drawing.Size(89, 17);
            this.rdbtnFrom.TabIndex = 3;
            this.rdbtnFrom.Text = StringTable.StringTable.Get(31608);
            this.rdbtnFrom.UseVisualStyleBackColor = true;
            this.rdbtnFrom.CheckedChanged += new System.EventHandler(this.rdbtnFrom_CheckedChanged);
            // 
            // rbdlargestFirst
            // 
            this.rbdlargestFirst.AutoSize = true;
            this.rbdlargestFirst.Location = new System.Drawing.Point(34, 54);
            this.rbdlargestFirst.Name = StringTable.StringTable.Get(31634);
            this.rbdlargestFirst.Size = new System.Drawing.Size(94, 17);
            this.rbdlargestFirst.TabIndex = 2;
            this.rbdlargestFirst.Text = StringTable.StringTable.Get(31662);
            this.rbdlargestFirst.UseVisualStyleBackColor = true;
            this.rbdlargestFirst.CheckedChanged += new System.EventHandler(this.rbdlargestFirst_CheckedChanged);
            // 
            // rdbtnOldestFirst
            // 
            this.rdbtnOldestFirst.AutoSize = true;
            this.rdbtnOldestFirst.Location = new System.Drawing.Point(231, 19);
            this.rdbtnOldestFirst.Name = StringTable.StringTable.Get(1810);
            this.rdbtnOldestFirst.Size = new System.Drawing.Size(96, 17);
            this.rdbtnOldestFirst.TabIndex = 1;
            this.rdbtnOldestFirst.Text = StringTable.StringTable.Get(31690);
            this.rdbtnOldestFirst.UseVisualStyleBackColor = true;
            this.rdbtnOldestFirst.CheckedChanged += new System.EventHandler(this.rdbtnOldestFirst_CheckedChanged);
            // 
            // rdbtnSubject
            // 
            this.rdbtnSubject.AutoSize = true;
            this.rdbtnSubject.Checked = true;
            this.rdbtnSubject.Location = new System.Drawing.Point(34, 19);
            this.rdbtnSubject.Name = StringTable.StringTable.Get(1782);
            this.rdbtnSubject.Size = new System.Drawing.Size(86, 17);
            this.rdbtnSubject.TabIndex = 0;
            this.rdbtnSubject.TabStop = true;
            this.rdbtnSubject.Text = StringTable.StringTable.Get(31718);
            this.rdbtnSubject.UseVisualStyleBackColor = true;
            this.rdbtnSubject.CheckedChanged += new System.EventHandler(this.rdbtnSubject_CheckedChanged);
            // 
            // ExportOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(599, 335);
            this.Controls.Add(this.grpExportMode);
            this.Controls.Add(this.pictureBoxHeader);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblExportMode);
            this.Controls.Add(this.btnChooseFolder);
            this.Controls.Add(this.txtSavePath);
            this.Controls.Add(this.lblSavePath);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.StringTable.Get(1936))));
            this.Name = StringTable.StringTable.Get(31744);
            this.Text = StringTable.StringTable.Get(31772);
            this.Load += new System.EventHandler(this.ExportOption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.grpExportMode.ResumeLayout(false);
            this.grpExportMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
