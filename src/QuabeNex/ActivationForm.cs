/*
 * Builds a fixed-size activation dialog in code. On load it fills the details label from lc. On
 * Activate it trims the typed key and refuses an empty one without any server call. Otherwise it
 * passes the key to LicenseServer.ActivationServer.Activate and shows the reply text that call
 * hands back through its out parameter. The caller must set lc before the form loads for any
 * details to appear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeNex
{
    /// <summary>
    /// Shows the licence details it is handed in lc and takes a serial key, which the licence
    /// server checks. A refusal is shown on the form; nothing is written.
    /// </summary>
    public partial class ActivationForm : Form
    {
        /// <summary>
        /// Read only in the Load handler, so a value assigned after the form is shown does not
        /// change the details label.
        /// </summary>
        public Lisense lc;
        private Label detailsLabel;
        private Label keyLabel;
        private TextBox txtSerialKey;
        private Label resultLabel;
        private Button btnActivate;
        private Button btnClose;

        public ActivationForm()
        {
            detailsLabel = new Label { Location = new Point(12, 12), Size = new Size(460, 72), Name = "detailsLabel" };
            keyLabel = new Label { Location = new Point(12, 95), Size = new Size(90, 18), Text = "Serial key:" };
            txtSerialKey = new TextBox { Location = new Point(105, 92), Size = new Size(367, 22), Name = "txtSerialKey" };
            resultLabel = new Label { Location = new Point(12, 122), Size = new Size(460, 36), Name = "resultLabel", ForeColor = Color.Brown };
            btnActivate = new Button { Location = new Point(316, 164), Size = new Size(75, 25), Name = "btnActivate", Text = "Activate" };
            btnClose = new Button { Location = new Point(397, 164), Size = new Size(75, 25), Name = "btnClose", Text = "Close" };
            btnActivate.Click += new EventHandler(this.btnActivate_Click);
            btnClose.Click += new EventHandler(this.btnClose_Click);
            Controls.AddRange(new Control[] { detailsLabel, keyLabel, txtSerialKey, resultLabel, btnActivate, btnClose });
            ClientSize = new Size(484, 201);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActivationForm";
            Text = "Activation";
            Load += new EventHandler(this.ActivationForm_Load);
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            // With lc still null the details label keeps its empty text and the rest of the form
            // works as usual.
            if (lc != null)
            {
                detailsLabel.Text = "Product: " + lc.Product + "\nPlan: " + lc.Plan + "\nSerial: " + lc.serial_no
                    + "\nStatus: " + lc.STATUS + "\nExpires: " + lc.expire_date;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // A key of only spaces counts as empty: "   " trims to "", so the prompt is shown and
            // the server is not called.
            if (string.IsNullOrEmpty(txtSerialKey.Text.Trim()))
            {
                resultLabel.Text = "Enter a serial key first.";
                return;
            }
            string reply;
            // The same trimmed text that passed the empty check is sent. Only the out parameter
            // reaches the user, replacing any earlier prompt or reply.
            LicenseServer.ActivationServer.Activate(txtSerialKey.Text.Trim(), out reply);
            resultLabel.Text = reply;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
