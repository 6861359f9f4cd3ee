/*
 * Builds a fixed-size progress dialog in code, kept off the taskbar, with a status line, a
 * message, a percent label, a progress bar, a trail line and a Cancel button. Each public property
 * is a thin pass-through to one of these controls, so the owner can drive the whole window by
 * assignments. As with any WinForms control, the setters must run on the UI thread, for example
 * from a BackgroundWorker's ProgressChanged handler. Cancel only raises Canceled and leaves the
 * window open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeNex
{
    /// <summary>
    /// The progress window shown while folders are scanned, loaded or exported. Cancel raises
    /// Canceled; the owner decides what stops.
    /// </summary>
    public partial class AlertForm : Form
    {
        private Label statusLabel;
        private Label messageLabel;
        private Label percentLabel;
        private Label trailLabel;
        private ProgressBar progressBar;
        private Button cancelButton;

        /// <summary>
        /// Raised with this form as sender and empty arguments. With no subscriber a Cancel click
        /// does nothing.
        /// </summary>
        public event EventHandler<EventArgs> Canceled;

        public AlertForm()
        {
            statusLabel = new Label { Location = new Point(12, 12), Size = new Size(460, 36), Name = "statusLabel" };
            messageLabel = new Label { Location = new Point(12, 50), Size = new Size(360, 18), Name = "messageLabel" };
            percentLabel = new Label { Location = new Point(380, 50), Size = new Size(92, 18), Name = "percentLabel", TextAlign = ContentAlignment.TopRight };
            progressBar = new ProgressBar { Location = new Point(12, 72), Size = new Size(460, 22), Name = "progressBar" };
            trailLabel = new Label { Location = new Point(12, 100), Size = new Size(360, 18), Name = "trailLabel", ForeColor = Color.Brown };
            cancelButton = new Button { Location = new Point(397, 124), Size = new Size(75, 25), Name = "cancelButton", Text = "Cancel" };
            cancelButton.Click += new EventHandler(this.OnCancelClick);
            Controls.AddRange(new Control[] { statusLabel, messageLabel, percentLabel, progressBar, trailLabel, cancelButton });
            ClientSize = new Size(484, 161);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "AlertForm";
            Text = "Progress";
        }

        public string prStatus
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        public string Message
        {
            get { return messageLabel.Text; }
            set { messageLabel.Text = value; }
        }

        public string ProgressPercent
        {
            get { return percentLabel.Text; }
            // Callers pass the bare number. Assigning "42" shows "42%", and the getter then
            // returns "42%" with the sign.
            set { percentLabel.Text = value + "%"; }
        }

        public string trailMessage1
        {
            get { return trailLabel.Text; }
            set { trailLabel.Text = value; }
        }

        public int ProgressMaximumValue
        {
            get { return progressBar.Maximum; }
            // Set this before ProgressValue, because the value setter caps against whatever
            // maximum is current when it runs.
            set { progressBar.Maximum = value; }
        }

        /// <summary>
        /// A value past the maximum fills the bar.
        /// </summary>
        public int ProgressValue
        {
            get { return progressBar.Value; }
            // Math.Min only caps the top. With a maximum of 100, a value of 150 is stored as 100.
            // A value below the bar's Minimum, 0 by default, makes the ProgressBar setter throw
            // ArgumentOutOfRangeException.
            set { progressBar.Value = Math.Min(value, progressBar.Maximum); }
        }

        public ProgressBarStyle ProgressStyle
        {
            get { return progressBar.Style; }
            // With Marquee the bar animates on its own and ProgressValue no longer changes what is
            // drawn.
            set { progressBar.Style = value; }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // The null check skips the raise when nothing has subscribed.
            if (Canceled != null)
            {
                Canceled(this, EventArgs.Empty);
            }
        }
    }
}
