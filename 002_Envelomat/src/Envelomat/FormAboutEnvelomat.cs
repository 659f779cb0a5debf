/*
 * Shows the About box, built on the shared FormAbout base, either as a modal dialog or as a timed
 * non-modal window. All the static ShowDialog overloads lead to one method. That method builds a
 * new form, sets its status, logo visibility and timer, and then shows it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C_QuasaRo;
using C_AlnoRa;
using Envelomat.Properties;

namespace Envelomat
{
	public class FormAboutEnvelomat : FormAbout
	{
		static FormAboutEnvelomat formAbout;

		private IContainer components;

		public FormAboutEnvelomat()
		{
			InitializeComponent();
		}
		public FormAboutEnvelomat(C_AppInfo.TStatValue statValue, int showTime, string applicationName)
		{
			base.Init(statValue, showTime, applicationName);
		}
	
		public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue, string applicationName)
		{
			return ShowDialog(statValue, true, 0, applicationName);
		}

		public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue, bool showImage, string applicationName)
		{
			return ShowDialog(statValue, showImage, 0, applicationName);
		}
		public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue, bool showImage, int showTime, string applicationName)
		{
			DialogResult result = DialogResult.None;
			// While a modal box is open this field is non-null, so a nested call opens no second
			// box and returns DialogResult.None.
			if (formAbout == null)
			{
				formAbout = new FormAboutEnvelomat();
				formAbout.Init(statValue, showTime, applicationName);
				formAbout.StatValue = statValue;
				formAbout.pictureBoxLogo.Visible = showImage;

				// A non-zero showTime becomes the timer interval in milliseconds, and the form
				// opens non-modally, so the call returns None at once.
				if (showTime != 0)
				{
					formAbout.timerAutoClose.Interval = showTime;
					formAbout.timerAutoClose.Enabled = true;
				}
				if (showTime == 0)
				{
					result = formAbout.ShowDialog();
					formAbout.Dispose();
				}
				else
				{
					formAbout.Show();
				}
				formAbout = null;
			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutEnvelomat));
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.panelImage.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelText.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Image = global::Envelomat.Properties.Resources.Envelomat;
			resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
			// 
			// labelTitle
			// 
			resources.ApplyResources(this.labelTitle, "labelTitle");
			// 
			// panelImage
			// 
			resources.ApplyResources(this.panelImage, "panelImage");
			// 
			// panelText
			// 
			resources.ApplyResources(this.panelText, "panelText");
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			// 
			// labelWarning
			// 
			resources.ApplyResources(this.labelWarning, "labelWarning");
			// 
			// linkLabelLicenseNumber
			// 
			resources.ApplyResources(this.linkLabelLicenseNumber, "linkLabelLicenseNumber");
			// 
			// labelAppName
			// 
			resources.ApplyResources(this.labelAppName, "labelAppName");
			// 
			// linkLabelAppInfo
			// 
			resources.ApplyResources(this.linkLabelAppInfo, "linkLabelAppInfo");
			// 
			// FormAboutEnvelomat
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "FormAboutEnvelomat";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.panelImage.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelText.ResumeLayout(false);
			this.panelText.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
