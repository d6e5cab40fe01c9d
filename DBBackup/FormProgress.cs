/*
 * Shows a progress dialog that the user cannot close. SetProgress may be called from any thread
 * and queues the update onto the form's thread. CloseMySelf detaches the cancelling handler before
 * it closes the form.
 */
using System;
using DBBackup.Properties;
using System.Windows.Forms;

namespace DBBackup
{
	public partial class FormProgress : Form
	{
		private delegate void ProgressDelegate(int pct);

		public FormProgress()
		{
			InitializeComponent();
			this.Text = Application.ProductName;
			label1.Text = MessageResources.WaitAWhile;
		}

		public void CloseMySelf()
		{
			this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(FormProgress_FormClosing);
			this.Close();
		}

		private void FormProgress_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
				e.Cancel = true;
		}

		public void SetProgress(int pct)
		{
			ProgressDelegate d = new ProgressDelegate(this.setProgress);
			this.BeginInvoke(d, new object[] { pct });
		}

		private void setProgress(int pct)
		{
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			progressBar1.Value = pct;
			// Switching to Blocks replaces the marquee animation with the fixed value.
			progressBar1.Style = ProgressBarStyle.Blocks;
		}
	}
}
