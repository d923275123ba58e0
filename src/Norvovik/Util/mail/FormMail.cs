/*
 * Shows a modal dialog that binds one Email message and one EmailSettings object to two tabs and
 * sends the message using those settings. The constructor loads and binds the settings; Slanje
 * must then be called with the message, which copies the sender fields from the settings,
 * subscribes to the completion event and opens the dialog. Send either hands the message to
 * Outlook or calls Email.Send with the settings and sets the sending flag that Cancel checks.
 * mail_SendCompleted clears that flag, restores the controls and, on success, closes the dialog
 * with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Norvovik.Util.Forme;
using System.Net.Mail;

namespace Norvovik.Util.mail
{
	public class FormMail : System.Windows.Forms.Form
	{
		/// <summary>
		/// Loaded in the constructor, bound to the settings tab and passed to every send; edits
		/// typed into the controls reach it only after EndEdit.
		/// </summary>
		private EmailSettings _mailPodesi;
		/// <summary>
		/// Null until Slanje runs; the save, send, cancel, register and Poruke handlers all
		/// dereference it.
		/// </summary>
		private Email _mailPoruka;

		/// <summary>
		/// True from the start of PosaljiNaEmail until mail_SendCompleted; btnCancel_Click calls
		/// Cancel only while it is set.
		/// </summary>
		private bool bslanje = false;     	// odlucuje da li je u toku slanje poruke
		/// <summary>
		/// Setting this property only swaps the field; it does not rebind emailBindingSource or
		/// attach mail_SendCompleted, which Slanje does for the message it receives.
		/// </summary>
		public Email MailPoruka
		{
			get { return _mailPoruka; }
			set { _mailPoruka = value; }
		}

		#region Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox MailSettingGroupBox;
		private System.Windows.Forms.TextBox fromTextBox;
		private System.Windows.Forms.BindingSource emailsettingsBindingSource;
		private System.Windows.Forms.Button btnSaveSettings;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.TextBox userTextBox;
		private System.Windows.Forms.CheckBox useDefaultCredCheckBox;
		private System.Windows.Forms.TextBox serverTextBox;
		private System.Windows.Forms.Label attachmentLabel1;
		private System.Windows.Forms.BindingSource emailBindingSource;
		private System.Windows.Forms.Label fromLabel2;
		private System.Windows.Forms.TextBox toTextBox;
		private System.Windows.Forms.TextBox subjectTextBox;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox txtBody;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox portTextBox;
		private System.Windows.Forms.CheckBox sSLCheckBox;
		private System.Windows.Forms.TextBox FromNameTextBox;
		private System.Windows.Forms.TextBox sendGridApiKeyTextBox;
		private System.Windows.Forms.Button btnPoruke;
		private System.Windows.Forms.TextBox txtCc;
		private System.Windows.Forms.TextBox txtReplayTo;
		private System.Windows.Forms.RadioButton outlookButton;
		private System.Windows.Forms.RadioButton smtpButton;
		private System.Windows.Forms.RadioButton sendGridButton;
		private System.Windows.Forms.RadioButton awsButton;
		private System.Windows.Forms.Button btnRegisterSender;

		#endregion

		public FormMail()
		{
			InitializeComponent();
			// Settings are loaded before binding, so the controls show the stored values when the
			// form opens.
			_mailPodesi = new EmailSettings();
			_mailPodesi.LoadSettings();
			// Replaces the design-time type on emailsettingsBindingSource with the loaded
			// instance, so every settings control reads from and writes to _mailPodesi.
			this.emailsettingsBindingSource.DataSource = _mailPodesi;

			// The SMTP-only fields start enabled or disabled from the stored choice;
			// awsButton_CheckedChanged keeps them in step after that.
			this.serverTextBox.Enabled = this._mailPodesi.Smtp;
			this.userTextBox.Enabled = this._mailPodesi.Smtp;
			this.passwordTextBox.Enabled = this._mailPodesi.Smtp;
			this.portTextBox.Enabled = this._mailPodesi.Smtp;

			// Visibility is decided once, from the stored choice; changing the radio buttons later
			// does not update it.
			this.btnPoruke.Visible = (this._mailPodesi.Aws || this._mailPodesi.SendGrid);
		}
		/// <summary>
		/// Pocetna tacka za prikaz dialog za slanje e-mail-a. 
		/// </summary>
		/// <param name="poruka">Poruka - sadrzi to-from, subject, body i attachment</param>
		public void Slanje(Email poruka)
		{
			// The caller's object is used directly: the sender fields written below and the edits
			// made through the bindings all land in the caller's message.
			_mailPoruka = poruka;
			// The sender fields always come from the settings and overwrite whatever the caller
			// put into the message.
			_mailPoruka.From = _mailPodesi.From;
			_mailPoruka.FromName = _mailPodesi.FromName;
			_mailPoruka.ReplayTo = _mailPodesi.ReplyTo;
			// The handler is attached before ShowDialog so that a send finishing while the dialog
			// is open reaches this form.
			_mailPoruka.SendCompleated += mail_SendCompleted;	// osluskiva kraj slanja poruke
			// Bound after the sender fields are copied, so fromLabel2 shows the From value taken
			// from the settings.
			emailBindingSource.DataSource = _mailPoruka;

			// Hidden until PosaljiNaEmail shows it, so a dialog reopened after an earlier send
			// starts without the bar.
			progressBar1.Visible = false;
			// Blocks until the dialog closes, either through Cancel or through DialogResult.OK set
			// in mail_SendCompleted.
			ShowDialog();
		}

		#region cmd Event Handlers

		/// <summary>
		/// Saving is a separate action; Send reads the bound settings object directly, so unsaved
		/// edits on the settings tab can still affect a send once the binding has pushed them.
		/// </summary>
		private void btnSaveSettings_Click(object sender, System.EventArgs e)
		{
			// izvrši podešavanja
			SnimiPodesavanja();
		}
		/// <summary>
		/// EndEdit pushes pending control edits into the settings before SaveSettings runs. The
		/// three sender fields are then copied into the open message, so the next send uses them.
		/// </summary>
		private void SnimiPodesavanja()
		{
			// finish any binding updates
			this.emailsettingsBindingSource.EndEdit();

			// prebaci podešavanja u registry
			_mailPodesi.SaveSettings();

			this._mailPoruka.From = this._mailPodesi.From;
			this._mailPoruka.FromName = this._mailPodesi.FromName;
			this._mailPoruka.ReplayTo = this._mailPodesi.ReplyTo;
		}
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			// Only the Outlook choice takes a separate path; the other three choices all call
			// Email.Send with the settings.
			if (this.outlookButton.Checked == true)
			{
				// This path neither disables Send nor sets bslanje or DialogResult, so the dialog
				// stays open after the message is handed to the client program.
				this.PosaljiUOutlook();
			}
			else
			{
				this.PosaljiNaEmail();
			}
		}

		private void PosaljiUOutlook()
		{
			try
			{
				// A failure here is shown through MsgBox.Greska, and the form stays as it was.
				this._mailPoruka.SentToOutlook();
			}
			catch (Exception ex)
			{
				MsgBox.Greska("Greška kod pokretanja e-mail klijentskog programa (Outlook)", ex);
			}

		}
		/// <summary>
		/// Starts a send through Email.Send. The UI is left busy (Send disabled, bar shown, bslanje
		/// set) until mail_SendCompleted or the catch below restores it.
		/// </summary>
		private void PosaljiNaEmail()
		{
			// Re-enabled only in mail_SendCompleted, so a second send cannot start while one is
			// running.
			this.btnSend.Enabled = false;

			// ensure any pending changes are committed
			this.emailBindingSource.EndEdit();

			this.progressBar1.Visible = true;
			progressBar1.Maximum = 100;
			progressBar1.Value = 10;
			// In Marquee style the bar animates continuously and does not show the Value set
			// above.
			this.progressBar1.Style = ProgressBarStyle.Marquee;
			// Lets the progress bar paint before Send is called.
			Application.DoEvents();

			try
			{
				// pošalji poruku
				this.bslanje = true; // from:, to: se checkuju sa valid chek

				this._mailPoruka.To = this._mailPoruka.To.Trim();

				// The outcome arrives through the SendCompleaated event; the catch below only sees
				// exceptions thrown directly by this call.
				this._mailPoruka.Send(this._mailPodesi);
				/* vidi: mail_SendCompleted */
			}
			catch (Exception ex)
			{
				// These lines undo what the start of the method set, so the form is left as it
				// would be after a failed completion event.
				this.btnSend.Enabled = true;
				this.progressBar1.Visible = false;
				this.bslanje = false;
				System.Windows.Forms.MessageBox.Show("Greška kod slanja poruke: " + ex.Message, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		/// <summary>
		/// The signature matches SendCompletedEventHandler, so this method can be wrapped in that
		/// delegate and re-posted with BeginInvoke.
		/// </summary>
		private void mail_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// The event may be raised on a worker thread. BeginInvoke re-posts the same handler to
			// the UI thread, and the return makes the body run once, there.
			if (this.InvokeRequired)
			{
				SendCompletedEventHandler callBack = new SendCompletedEventHandler(mail_SendCompleted);
				this.BeginInvoke(callBack, sender, e);
				return;
			}

			// These three lines run on both outcomes before the result is checked, so Send and
			// Cancel behave normally again whether the send failed or succeeded.
			this.btnSend.Enabled = true;
			this.progressBar1.Visible = false;
			this.bslanje = false;
			// On error the message box is shown and the dialog stays open, so the user can correct
			// the fields and press Send again.
			if (e.Error != null)
			{
				System.Windows.Forms.MessageBox.Show("Greška kod slanja poruke: " + e.Error.Message, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			else
			{
				// Setting DialogResult on a modal form closes it, and ShowDialog in Slanje
				// returns.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button also carries DialogResult.Cancel, so the click closes the dialog. If a
			// send is running, it first asks the message to cancel and ignores any failure.
			if (bslanje == true)
			{
				try
				{
					_mailPoruka.Cancel();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Index 1 is the settings tab. The message's From is only shown in a label here, so
		/// clicking it takes the user to the box where the sender address is edited.
		/// </summary>
		private void fromLabel2_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedIndex = 1;
			this.fromTextBox.Focus();
		}

		private void passwordTextBox_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click toggles between masked ('*') and plain text ('\0' means no mask).
			if (passwordTextBox.PasswordChar == '*')
			{
				passwordTextBox.PasswordChar = '\0';
			}
			else
			{
				passwordTextBox.PasswordChar = '*';
			}
		}
		#endregion

		#region Validation

		private void toTextBox_Validating(object sender, CancelEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			string emailAddress = txtBox.Text;

			bool cvalid = IsValidEmail(emailAddress);
			// Empty text leaves Cancel unset, so focus can move away, but Send stays disabled. Any
			// other invalid text keeps focus in the box; for example, "abc" makes MailAddress
			// throw, which gives false.
			if (cvalid == false)
			{
				// pozovu je oni validating-to. ne propustaju pa moram da sprecim 
				// okidanje validating event-a dok ne unesem validnu adresu
				// e.cancel = false - ne dozvoljava mi da napustim textbox ako nije validan
				if (!string.IsNullOrEmpty(emailAddress))
				{
					e.Cancel = true;
				}
				// Send is disabled for every invalid value, empty included, and is re-enabled only
				// when this handler later sees a valid address.
				this.btnSend.Enabled = false;
			}
			else
			{
				this.btnSend.Enabled = true;
			}
		}

		private void toTextBox_Validated(object sender, System.EventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			string emailAddress = txtBox.Text;
			IsValidEmail(emailAddress);
		}


		public bool IsValidEmail(string emailaddress)
		{
			try
			{
				if (string.IsNullOrEmpty(emailaddress)) return false;
				MailAddress m = new MailAddress(emailaddress);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// btnCancel has CausesValidation set to false, so Izlaz still works while this box holds
		/// an invalid address and is keeping focus.
		/// </summary>
		private void fromTextBox_Validating(object sender, CancelEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			string emailAddress = txtBox.Text;

			bool cvalid = IsValidEmail(emailAddress);
			// Unlike the recipient box, an empty sender address also keeps focus here.
			if (cvalid == false)
			{
				// ne dozvoljava mi da napustim textbox ako nije validan
				e.Cancel = true;
			}
		}
		#endregion

		/// <summary>
		/// Visible only when AWS or SendGrid was the stored choice at construction. It uses the
		/// message passed to Slanje, so it must not run before Slanje.
		/// </summary>
		private void btnPoruke_Click(object sender, EventArgs e)
		{
			// The sender gets the current settings before the message list opens.
			this._mailPoruka.Sender.Emailsettings = _mailPodesi;
			FormListaPoruka fp = new FormListaPoruka();
			fp.Prikaz(_mailPoruka);
		}

		private void toTextBox_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Each time focus enters the group box, txtCc flips between shown and hidden. The labelCc
		/// label is a local created in InitializeComponent, so it is not touched.
		/// </summary>
		private void groupBox1_Enter(object sender, EventArgs e)
		{
			this.txtCc.Visible = !this.txtCc.Visible;
		}

		/// <summary>
		/// Shared by all four radio buttons. When Outlook is chosen, neither branch runs and the
		/// fields keep their previous state. A switch fires the handler for both the unchecked and
		/// the checked button, and the last call reflects the checked one.
		/// </summary>
		private void awsButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.sendGridButton.Checked || awsButton.Checked)
			{
				this.serverTextBox.Enabled = false;
				this.userTextBox.Enabled = false;
				this.passwordTextBox.Enabled = false;
				this.portTextBox.Enabled = false;
				if (sendGridButton.Checked)
				{
					this.sendGridApiKeyTextBox.Enabled = true;
				}
				else
				{
					this.sendGridApiKeyTextBox.Enabled = false;
				}
			}
			if (this.smtpButton.Checked)
			{
				this.serverTextBox.Enabled = true;
				this.userTextBox.Enabled = true;
				this.passwordTextBox.Enabled = true;
				this.portTextBox.Enabled = true;
				this.sendGridApiKeyTextBox.Enabled = false;
			}
			// Refresh and DoEvents repaint the enabled and disabled fields immediately, before the
			// handler returns.
			this.Refresh();
			Application.DoEvents();
		}

		/// <summary>
		/// As an async void handler, the dialog stays responsive while RegisterSender is awaited.
		/// The continuation resumes on the UI thread, so the message boxes below are shown from the
		/// UI thread.
		/// </summary>
		private async void btnRegisterSender_Click(object sender, EventArgs e)
		{
			// The result is null when the message's sender does not implement IAwsEmailSender; AWS
			// selected with such a sender gets the explanatory message.
			var aws = this._mailPoruka.Sender as IAwsEmailSender;
			// The check uses the Aws flag held by the settings object, not the current state of
			// the radio button, so a choice that has not yet reached the settings does not count
			// here.
			if (this._mailPodesi.Aws && aws == null)
			{
				string msg = "Možete registrovati adresu pošiljaoca samo za AWS servis. Selektujte AWS servis kliknite snimi. Izađite iz " +
					"programa pa ponovite opciju registracije";
				MessageBox.Show(msg, "Registracija Pošiljaoca", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// With AWS selected and a non-AWS sender, both messages appear: the explanation above
			// and then the short one in the else branch.
			if (aws != null)
			{
				try
				{
					// Built from the settings' From and FromName; an invalid From throws here and
					// is reported by the catch below.
					MailAddress ma = new MailAddress(this._mailPodesi.From, this._mailPodesi.FromName);
					// If RegisterSender returns false, nothing is shown and the user gets no
					// feedback.
					bool b = await aws.RegisterSender(ma);
					if (b == true)
					{
						string msg = "Registrovali ste adresu pošiljaoca na AWS servis. Proverite vašu poštu, sistem će za par minuta poslati poruku kojom potvrđuje Vaš zahtev. ";
						msg += "Morate otvoriti ovaj email i kliknuti na link za prihvatanje registracije.";

						MessageBox.Show(msg, "Registracija Pošiljaoca na Studio NORVOVIK - AWS servis", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				catch (Exception ex)
				{
					string s = ex.Message;
					// The inner exception's message is appended on a new line, because it often
					// carries the service's actual reason.
					if (ex.InnerException != null)
					{
						s += "\r\n";
						s += ex.InnerException.Message;
					}
					MessageBox.Show("Greška kod registracije pošiljaoca " + s);
				}
			}
			else
			{
				string msg = "Možete registrovati adresu pošiljaoca samo za AWS servis.";
				MessageBox.Show(msg);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the binding sources and the tooltip, so disposing it releases them
			// with the form.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base Form always releases its own
			// resources.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label subjectLabel;
			System.Windows.Forms.Label toLabel;
			System.Windows.Forms.Label fromLabel1;
			System.Windows.Forms.Label attachmentLabel;
			System.Windows.Forms.Label serverLabel;
			System.Windows.Forms.Label userLabel;
			System.Windows.Forms.Label passwordLabel;
			System.Windows.Forms.Label fromLabel;
			System.Windows.Forms.Label sSLLabel;
			System.Windows.Forms.Label portLabel;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label labelCc;
			System.Windows.Forms.Label label6;
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtCc = new System.Windows.Forms.TextBox();
			this.emailBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.btnPoruke = new System.Windows.Forms.Button();
			this.emailsettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSend = new System.Windows.Forms.Button();
			this.attachmentLabel1 = new System.Windows.Forms.Label();
			this.fromLabel2 = new System.Windows.Forms.Label();
			this.toTextBox = new System.Windows.Forms.TextBox();
			this.subjectTextBox = new System.Windows.Forms.TextBox();
			this.MailSettingGroupBox = new System.Windows.Forms.GroupBox();
			this.btnRegisterSender = new System.Windows.Forms.Button();
			this.outlookButton = new System.Windows.Forms.RadioButton();
			this.smtpButton = new System.Windows.Forms.RadioButton();
			this.sendGridButton = new System.Windows.Forms.RadioButton();
			this.awsButton = new System.Windows.Forms.RadioButton();
			this.txtReplayTo = new System.Windows.Forms.TextBox();
			this.sendGridApiKeyTextBox = new System.Windows.Forms.TextBox();
			this.FromNameTextBox = new System.Windows.Forms.TextBox();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.sSLCheckBox = new System.Windows.Forms.CheckBox();
			this.btnSaveSettings = new System.Windows.Forms.Button();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.useDefaultCredCheckBox = new System.Windows.Forms.CheckBox();
			this.serverTextBox = new System.Windows.Forms.TextBox();
			this.fromTextBox = new System.Windows.Forms.TextBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.txtBody = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			subjectLabel = new System.Windows.Forms.Label();
			toLabel = new System.Windows.Forms.Label();
			fromLabel1 = new System.Windows.Forms.Label();
			attachmentLabel = new System.Windows.Forms.Label();
			serverLabel = new System.Windows.Forms.Label();
			userLabel = new System.Windows.Forms.Label();
			passwordLabel = new System.Windows.Forms.Label();
			fromLabel = new System.Windows.Forms.Label();
			sSLLabel = new System.Windows.Forms.Label();
			portLabel = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			labelCc = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.emailBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emailsettingsBindingSource)).BeginInit();
			this.MailSettingGroupBox.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// subjectLabel
			// 
			subjectLabel.AutoSize = true;
			subjectLabel.Location = new System.Drawing.Point(15, 23);
			subjectLabel.Name = "subjectLabel";
			subjectLabel.Size = new System.Drawing.Size(43, 13);
			subjectLabel.TabIndex = 0;
			subjectLabel.Text = "Naslov:";
			// 
			// toLabel
			// 
			toLabel.AutoSize = true;
			toLabel.Location = new System.Drawing.Point(8, 49);
			toLabel.Name = "toLabel";
			toLabel.Size = new System.Drawing.Size(50, 13);
			toLabel.TabIndex = 2;
			toLabel.Text = "Primalac:";
			// 
			// fromLabel1
			// 
			fromLabel1.AutoSize = true;
			fromLabel1.Location = new System.Drawing.Point(22, 105);
			fromLabel1.Name = "fromLabel1";
			fromLabel1.Size = new System.Drawing.Size(33, 13);
			fromLabel1.TabIndex = 4;
			fromLabel1.Text = "Šalje:";
			// 
			// attachmentLabel
			// 
			attachmentLabel.AutoSize = true;
			attachmentLabel.Location = new System.Drawing.Point(22, 127);
			attachmentLabel.Name = "attachmentLabel";
			attachmentLabel.Size = new System.Drawing.Size(36, 13);
			attachmentLabel.TabIndex = 6;
			attachmentLabel.Text = "Prilog:";
			// 
			// serverLabel
			// 
			serverLabel.AutoSize = true;
			serverLabel.Location = new System.Drawing.Point(51, 176);
			serverLabel.Name = "serverLabel";
			serverLabel.Size = new System.Drawing.Size(101, 13);
			serverLabel.TabIndex = 7;
			serverLabel.Text = "SMTP email Server:";
			// 
			// userLabel
			// 
			userLabel.AutoSize = true;
			userLabel.Location = new System.Drawing.Point(120, 234);
			userLabel.Name = "userLabel";
			userLabel.Size = new System.Drawing.Size(32, 13);
			userLabel.TabIndex = 10;
			userLabel.Text = "User:";
			// 
			// passwordLabel
			// 
			passwordLabel.AutoSize = true;
			passwordLabel.Location = new System.Drawing.Point(96, 260);
			passwordLabel.Name = "passwordLabel";
			passwordLabel.Size = new System.Drawing.Size(56, 13);
			passwordLabel.TabIndex = 12;
			passwordLabel.Text = "Password:";
			// 
			// fromLabel
			// 
			fromLabel.AutoSize = true;
			fromLabel.Location = new System.Drawing.Point(59, 34);
			fromLabel.Name = "fromLabel";
			fromLabel.Size = new System.Drawing.Size(93, 13);
			fromLabel.TabIndex = 0;
			fromLabel.Text = "Adresa pošiljaoca:";
			// 
			// sSLLabel
			// 
			sSLLabel.AutoSize = true;
			sSLLabel.Location = new System.Drawing.Point(122, 297);
			sSLLabel.Name = "sSLLabel";
			sSLLabel.Size = new System.Drawing.Size(30, 13);
			sSLLabel.TabIndex = 14;
			sSLLabel.Text = "SSL:";
			// 
			// portLabel
			// 
			portLabel.AutoSize = true;
			portLabel.Location = new System.Drawing.Point(123, 325);
			portLabel.Name = "portLabel";
			portLabel.Size = new System.Drawing.Size(29, 13);
			portLabel.TabIndex = 16;
			portLabel.Text = "Port:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(59, 88);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(77, 13);
			label3.TabIndex = 2;
			label3.Text = "Ime pošiljaoca:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(51, 144);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(90, 13);
			label4.TabIndex = 5;
			label4.Text = "SendGrid ApiKey:";
			// 
			// labelCc
			// 
			labelCc.AutoSize = true;
			labelCc.Location = new System.Drawing.Point(31, 79);
			labelCc.Name = "labelCc";
			labelCc.Size = new System.Drawing.Size(24, 13);
			labelCc.TabIndex = 4;
			labelCc.Text = "CC:";
			labelCc.Visible = false;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(48, 58);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(103, 13);
			label6.TabIndex = 21;
			label6.Text = "Odgovori na adresu:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(labelCc);
			this.groupBox1.Controls.Add(this.txtCc);
			this.groupBox1.Controls.Add(this.btnPoruke);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnCancel);
			this.groupBox1.Controls.Add(this.btnSend);
			this.groupBox1.Controls.Add(attachmentLabel);
			this.groupBox1.Controls.Add(this.attachmentLabel1);
			this.groupBox1.Controls.Add(fromLabel1);
			this.groupBox1.Controls.Add(this.fromLabel2);
			this.groupBox1.Controls.Add(toLabel);
			this.groupBox1.Controls.Add(this.toTextBox);
			this.groupBox1.Controls.Add(subjectLabel);
			this.groupBox1.Controls.Add(this.subjectTextBox);
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(597, 178);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "E-mail poruka";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// txtCc
			// 
			this.txtCc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCc.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "CcAddress", true));
			this.txtCc.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtCc.Location = new System.Drawing.Point(62, 73);
			this.txtCc.Name = "txtCc";
			this.txtCc.Size = new System.Drawing.Size(435, 24);
			this.txtCc.TabIndex = 5;
			this.toolTip1.SetToolTip(this.txtCc, "CC adresa koja se uključuje u listu adresa");
			this.txtCc.Visible = false;
			// 
			// emailBindingSource
			// 
			this.emailBindingSource.DataSource = typeof(Norvovik.Util.mail.Email);
			// 
			// btnPoruke
			// 
			this.btnPoruke.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPoruke.Location = new System.Drawing.Point(502, 96);
			this.btnPoruke.Name = "btnPoruke";
			this.btnPoruke.Size = new System.Drawing.Size(87, 24);
			this.btnPoruke.TabIndex = 15;
			this.btnPoruke.Text = "Poruke";
			this.toolTip1.SetToolTip(this.btnPoruke, "Pregled poslatih poruka");
			this.btnPoruke.UseVisualStyleBackColor = true;
			this.btnPoruke.Click += new System.EventHandler(this.btnPoruke_Click);
			// 
			// emailsettingsBindingSource
			// 
			this.emailsettingsBindingSource.DataSource = typeof(Norvovik.Util.mail.EmailSettings);
			// 
			// label2
			// 
			this.label2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "AttachmentSize", true));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label2.ForeColor = System.Drawing.Color.Teal;
			this.label2.Location = new System.Drawing.Point(62, 156);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 19);
			this.label2.TabIndex = 14;
			this.label2.Text = "label1";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(502, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 31);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Izlaz";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSend
			// 
			this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSend.Location = new System.Drawing.Point(502, 19);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(88, 47);
			this.btnSend.TabIndex = 11;
			this.btnSend.Text = "Pošalji";
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// attachmentLabel1
			// 
			this.attachmentLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.attachmentLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "Attachment", true));
			this.attachmentLabel1.ForeColor = System.Drawing.Color.Teal;
			this.attachmentLabel1.Location = new System.Drawing.Point(62, 127);
			this.attachmentLabel1.Name = "attachmentLabel1";
			this.attachmentLabel1.Size = new System.Drawing.Size(435, 29);
			this.attachmentLabel1.TabIndex = 7;
			this.attachmentLabel1.Text = "label1";
			// 
			// fromLabel2
			// 
			this.fromLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fromLabel2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "From", true));
			this.fromLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.fromLabel2.Location = new System.Drawing.Point(59, 103);
			this.fromLabel2.Name = "fromLabel2";
			this.fromLabel2.Size = new System.Drawing.Size(429, 17);
			this.fromLabel2.TabIndex = 6;
			this.fromLabel2.Text = "label1";
			this.fromLabel2.Click += new System.EventHandler(this.fromLabel2_Click);
			// 
			// toTextBox
			// 
			this.toTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.toTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "To", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.toTextBox.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.toTextBox.Location = new System.Drawing.Point(62, 45);
			this.toTextBox.Name = "toTextBox";
			this.toTextBox.Size = new System.Drawing.Size(435, 24);
			this.toTextBox.TabIndex = 3;
			this.toTextBox.TextChanged += new System.EventHandler(this.toTextBox_TextChanged);
			this.toTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.toTextBox_Validating);
			this.toTextBox.Validated += new System.EventHandler(this.toTextBox_Validated);
			// 
			// subjectTextBox
			// 
			this.subjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.subjectTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "Subject", true));
			this.subjectTextBox.Location = new System.Drawing.Point(62, 19);
			this.subjectTextBox.Name = "subjectTextBox";
			this.subjectTextBox.Size = new System.Drawing.Size(435, 20);
			this.subjectTextBox.TabIndex = 1;
			// 
			// MailSettingGroupBox
			// 
			this.MailSettingGroupBox.BackColor = System.Drawing.SystemColors.Control;
			this.MailSettingGroupBox.Controls.Add(this.btnRegisterSender);
			this.MailSettingGroupBox.Controls.Add(this.outlookButton);
			this.MailSettingGroupBox.Controls.Add(this.smtpButton);
			this.MailSettingGroupBox.Controls.Add(this.sendGridButton);
			this.MailSettingGroupBox.Controls.Add(this.awsButton);
			this.MailSettingGroupBox.Controls.Add(label6);
			this.MailSettingGroupBox.Controls.Add(this.txtReplayTo);
			this.MailSettingGroupBox.Controls.Add(label4);
			this.MailSettingGroupBox.Controls.Add(this.sendGridApiKeyTextBox);
			this.MailSettingGroupBox.Controls.Add(label3);
			this.MailSettingGroupBox.Controls.Add(this.FromNameTextBox);
			this.MailSettingGroupBox.Controls.Add(portLabel);
			this.MailSettingGroupBox.Controls.Add(this.portTextBox);
			this.MailSettingGroupBox.Controls.Add(sSLLabel);
			this.MailSettingGroupBox.Controls.Add(this.sSLCheckBox);
			this.MailSettingGroupBox.Controls.Add(this.btnSaveSettings);
			this.MailSettingGroupBox.Controls.Add(passwordLabel);
			this.MailSettingGroupBox.Controls.Add(this.passwordTextBox);
			this.MailSettingGroupBox.Controls.Add(userLabel);
			this.MailSettingGroupBox.Controls.Add(this.userTextBox);
			this.MailSettingGroupBox.Controls.Add(this.useDefaultCredCheckBox);
			this.MailSettingGroupBox.Controls.Add(serverLabel);
			this.MailSettingGroupBox.Controls.Add(this.serverTextBox);
			this.MailSettingGroupBox.Controls.Add(fromLabel);
			this.MailSettingGroupBox.Controls.Add(this.fromTextBox);
			this.MailSettingGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MailSettingGroupBox.Location = new System.Drawing.Point(3, 3);
			this.MailSettingGroupBox.Name = "MailSettingGroupBox";
			this.MailSettingGroupBox.Size = new System.Drawing.Size(600, 376);
			this.MailSettingGroupBox.TabIndex = 1;
			this.MailSettingGroupBox.TabStop = false;
			this.MailSettingGroupBox.Text = "Podešavanje e-mail naloga";
			// 
			// btnRegisterSender
			// 
			this.btnRegisterSender.Location = new System.Drawing.Point(452, 25);
			this.btnRegisterSender.Name = "btnRegisterSender";
			this.btnRegisterSender.Size = new System.Drawing.Size(84, 30);
			this.btnRegisterSender.TabIndex = 28;
			this.btnRegisterSender.Text = "Registruj";
			this.toolTip1.SetToolTip(this.btnRegisterSender, "Registruj adresu pošiljaoca");
			this.btnRegisterSender.UseVisualStyleBackColor = true;
			this.btnRegisterSender.Click += new System.EventHandler(this.btnRegisterSender_Click);
			// 
			// outlookButton
			// 
			this.outlookButton.AutoSize = true;
			this.outlookButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "Outlook", true));
			this.outlookButton.Location = new System.Drawing.Point(344, 295);
			this.outlookButton.Name = "outlookButton";
			this.outlookButton.Size = new System.Drawing.Size(62, 17);
			this.outlookButton.TabIndex = 27;
			this.outlookButton.Text = "Outlook";
			this.outlookButton.UseVisualStyleBackColor = true;
			this.outlookButton.CheckedChanged += new System.EventHandler(this.awsButton_CheckedChanged);
			// 
			// smtpButton
			// 
			this.smtpButton.AutoSize = true;
			this.smtpButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "Smtp", true));
			this.smtpButton.Location = new System.Drawing.Point(344, 234);
			this.smtpButton.Name = "smtpButton";
			this.smtpButton.Size = new System.Drawing.Size(87, 17);
			this.smtpButton.TabIndex = 26;
			this.smtpButton.Text = "SMTP server";
			this.smtpButton.UseVisualStyleBackColor = true;
			this.smtpButton.CheckedChanged += new System.EventHandler(this.awsButton_CheckedChanged);
			// 
			// sendGridButton
			// 
			this.sendGridButton.AutoSize = true;
			this.sendGridButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "SendGrid", true));
			this.sendGridButton.Location = new System.Drawing.Point(257, 119);
			this.sendGridButton.Name = "sendGridButton";
			this.sendGridButton.Size = new System.Drawing.Size(99, 17);
			this.sendGridButton.TabIndex = 25;
			this.sendGridButton.Text = "SendGrid servis";
			this.sendGridButton.UseVisualStyleBackColor = true;
			this.sendGridButton.CheckedChanged += new System.EventHandler(this.awsButton_CheckedChanged);
			// 
			// awsButton
			// 
			this.awsButton.AutoSize = true;
			this.awsButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "Aws", true));
			this.awsButton.Location = new System.Drawing.Point(158, 119);
			this.awsButton.Name = "awsButton";
			this.awsButton.Size = new System.Drawing.Size(80, 17);
			this.awsButton.TabIndex = 24;
			this.awsButton.Text = "AWS servis";
			this.awsButton.UseVisualStyleBackColor = true;
			this.awsButton.CheckedChanged += new System.EventHandler(this.awsButton_CheckedChanged);
			// 
			// txtReplayTo
			// 
			this.txtReplayTo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "ReplyTo", true));
			this.txtReplayTo.Location = new System.Drawing.Point(158, 55);
			this.txtReplayTo.Name = "txtReplayTo";
			this.txtReplayTo.Size = new System.Drawing.Size(285, 20);
			this.txtReplayTo.TabIndex = 22;
			// 
			// sendGridApiKeyTextBox
			// 
			this.sendGridApiKeyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "ApiKey", true));
			this.sendGridApiKeyTextBox.Location = new System.Drawing.Point(158, 142);
			this.sendGridApiKeyTextBox.Name = "sendGridApiKeyTextBox";
			this.sendGridApiKeyTextBox.Size = new System.Drawing.Size(285, 20);
			this.sendGridApiKeyTextBox.TabIndex = 6;
			// 
			// FromNameTextBox
			// 
			this.FromNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "FromName", true));
			this.FromNameTextBox.Location = new System.Drawing.Point(158, 85);
			this.FromNameTextBox.Name = "FromNameTextBox";
			this.FromNameTextBox.Size = new System.Drawing.Size(285, 20);
			this.FromNameTextBox.TabIndex = 3;
			// 
			// portTextBox
			// 
			this.portTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "Port", true));
			this.portTextBox.Location = new System.Drawing.Point(158, 322);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(53, 20);
			this.portTextBox.TabIndex = 17;
			// 
			// sSLCheckBox
			// 
			this.sSLCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "SSL", true));
			this.sSLCheckBox.Location = new System.Drawing.Point(158, 292);
			this.sSLCheckBox.Name = "sSLCheckBox";
			this.sSLCheckBox.Size = new System.Drawing.Size(104, 24);
			this.sSLCheckBox.TabIndex = 15;
			this.sSLCheckBox.Text = "uključi SSL";
			this.sSLCheckBox.UseVisualStyleBackColor = true;
			// 
			// btnSaveSettings
			// 
			this.btnSaveSettings.Location = new System.Drawing.Point(456, 344);
			this.btnSaveSettings.Name = "btnSaveSettings";
			this.btnSaveSettings.Size = new System.Drawing.Size(142, 30);
			this.btnSaveSettings.TabIndex = 18;
			this.btnSaveSettings.Text = "Snimi";
			this.btnSaveSettings.UseVisualStyleBackColor = true;
			this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "Password", true));
			this.passwordTextBox.Location = new System.Drawing.Point(158, 257);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(179, 20);
			this.passwordTextBox.TabIndex = 13;
			this.passwordTextBox.DoubleClick += new System.EventHandler(this.passwordTextBox_DoubleClick);
			// 
			// userTextBox
			// 
			this.userTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "User", true));
			this.userTextBox.Location = new System.Drawing.Point(158, 231);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(179, 20);
			this.userTextBox.TabIndex = 11;
			// 
			// useDefaultCredCheckBox
			// 
			this.useDefaultCredCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.emailsettingsBindingSource, "UseDefaultCred", true));
			this.useDefaultCredCheckBox.Location = new System.Drawing.Point(158, 204);
			this.useDefaultCredCheckBox.Name = "useDefaultCredCheckBox";
			this.useDefaultCredCheckBox.Size = new System.Drawing.Size(229, 18);
			this.useDefaultCredCheckBox.TabIndex = 9;
			this.useDefaultCredCheckBox.Text = "koristi podrazumevanu autentikaciju";
			this.useDefaultCredCheckBox.UseVisualStyleBackColor = true;
			// 
			// serverTextBox
			// 
			this.serverTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "Server", true));
			this.serverTextBox.Location = new System.Drawing.Point(158, 173);
			this.serverTextBox.Name = "serverTextBox";
			this.serverTextBox.Size = new System.Drawing.Size(179, 20);
			this.serverTextBox.TabIndex = 8;
			// 
			// fromTextBox
			// 
			this.fromTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailsettingsBindingSource, "From", true));
			this.fromTextBox.Location = new System.Drawing.Point(158, 31);
			this.fromTextBox.Name = "fromTextBox";
			this.fromTextBox.Size = new System.Drawing.Size(285, 20);
			this.fromTextBox.TabIndex = 1;
			this.fromTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.fromTextBox_Validating);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(614, 408);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.progressBar1);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtBody);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(606, 382);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Slanje email-a";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(512, 190);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(87, 12);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar1.TabIndex = 3;
			this.progressBar1.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 190);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Poruka:";
			// 
			// txtBody
			// 
			this.txtBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBody.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.emailBindingSource, "Body", true));
			this.txtBody.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtBody.Location = new System.Drawing.Point(6, 206);
			this.txtBody.Multiline = true;
			this.txtBody.Name = "txtBody";
			this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtBody.Size = new System.Drawing.Size(591, 170);
			this.txtBody.TabIndex = 1;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.MailSettingGroupBox);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(606, 382);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Podešavanje";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// FormMail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(638, 432);
			this.Controls.Add(this.tabControl1);
			this.Name = "FormMail";
			this.Text = "Slanje izveštaja na e-mail";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.emailBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emailsettingsBindingSource)).EndInit();
			this.MailSettingGroupBox.ResumeLayout(false);
			this.MailSettingGroupBox.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
