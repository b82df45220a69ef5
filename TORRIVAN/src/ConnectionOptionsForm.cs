using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// ConnectionOptionsForm handles the settings of connecting with Telnetia. You can define you general options
    /// like where to store downloaded files or whether to auto logon to TelneTia. Other information includes the
    /// login detail you wish to use, the username and password, whether to use the Windows username and account to
    /// logon or to use any local username and password and the TelneTia server url.
    /// </summary>
    public class ConnectionOptionsForm : Form
    {
        /// <summary>
        /// Create an instance of the options form and display what options the current user has for TelneTia.
        /// </summary>
        public ConnectionOptionsForm()
        {
            // ask Visual Studio to generate the required user interface bits of code
            InitializeComponent();

            // add the window user to the title bar of the form
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            string username = currentIdentity.Name;
            int index = username.LastIndexOf('\\');
            if (index >= 0)
            {
                username = username.Substring(index + 1);
            }
            Text += " for " + username;
        }

        /// <summary>
        /// When the form is loaded update the display with users options.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void ConnectionOptionsForm_Load(object sender, EventArgs e)
        {
            // load the options
            LoadOptions();
            // update the enabled state of all the controls
            UpdateControls();

            // if the user is not set to auto run then ensure the auto login check is off
            if (!checkAutoRun.Checked)
            {
                // Auto logon is only kept while auto run is on, so a stored auto logon without
                // auto run is not shown as checked.
                checkAutoLogin.Checked = false;
            }
        }

        /// <summary>
        /// Updates the display with the current users options for TelneTia.
        /// </summary>
        private void LoadOptions()
        {
            // fetch current user options
            ConnectionOptions options = Connection.Options;

            // display download path
            textDownloadPath.Text = options.DownloadPath;
            // display auto login setting
            checkAutoLogin.Checked = options.AutoLogin;
            // display auto run setting
            checkAutoRun.Checked = options.AutoRun;
            // display keep alive setting
            checkKeepAlive.Checked = options.KeepAlive;

            // display if you should use a windows connection or remote
            if (options.LoginWindows)
            {
                // Checking one radio button unchecks the other. Both raise CheckedChanged, and
                // each one calls UpdateControls.
                radioWindows.Checked = true;
            }
            else
            {
                radioLocal.Checked = true;
            }
            // display username
            textUserName.Text = options.LoginUserName;
            // display password
            textPassword.Text = options.LoginPassword;
            // The confirmation box gets the stored password too, so saving unchanged local
            // credentials passes the confirmation check in ValidateForm.
            textConfirmPassword.Text = options.LoginPassword;
            // display server url
            textServerUrl.Text = options.ServerUrl;

            // display the chosen maximum threads
            numericMaxTransfers.Value = options.MaxTransfers;
        }

        /// <summary>
        /// Updates the display of controls on the form after changes to any of the values in the controls. The
        /// credentials section is set read-only depending on if the user wants to login using windows or remotely.
        /// </summary>
        private void UpdateControls()
        {
            // find out if should allow editing of user name and password fields
            bool enableAuthentication = radioLocal.Checked;
            // allow or not allow input into the fields
            textUserName.Enabled = enableAuthentication;
            // Disabled boxes keep their text, and ApplyOptions still stores the user name even
            // when Windows logon is chosen.
            textPassword.Enabled = enableAuthentication;
            textConfirmPassword.Enabled = enableAuthentication;
        }

        /// <summary>
        /// Update their auto run setting, the form requires them to have auto run if they 
        /// have auto login set.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void checkAutoRun_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();

            if (!checkAutoRun.Checked)
            {
                // This keeps the rule that auto logon needs auto run. Setting Checked raises
                // checkAutoLogin_CheckedChanged, which only acts on a checked box, so the two
                // handlers do not bounce back and forth.
                checkAutoLogin.Checked = false;
            }
        }

        /// <summary>
        /// Update their auto logon setting, setting this also forces the auto run on.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void checkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();

            if (checkAutoLogin.Checked)
            {
                // Setting Checked raises checkAutoRun_CheckedChanged, but with auto run now on it
                // leaves auto logon alone. Setting a value it already has raises no event.
                checkAutoRun.Checked = true;
            }
        }

        /// <summary>
        /// Toggle between user credentials and Windows credentials to logon to Telnetia.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void radioWindows_CheckedChanged(object sender, EventArgs e)
        {
            // Switching logon type raises this handler and radioLocal_CheckedChanged, so
            // UpdateControls runs twice. It only reads radioLocal, so the result is the same.
            UpdateControls();
        }

        /// <summary>
        /// Toggle between user credentials and Windows credentials to logon to Telnetia.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void radioLocal_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Present a standard location browsing dialog allowing them to choose a path on their local machine
        /// for Telnetia files to be downloaded to.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // prepare a browse folder dialog - part of the standard Windows dialogs
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Please select the default folder for downloaded files";
            // The dialog opens on the current download folder. Cancelling leaves the path
            // unchanged.
            dlg.SelectedPath = textDownloadPath.Text;
            // show dialog and check return
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // update path
                textDownloadPath.Text = dlg.SelectedPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// test the connection to the Telnetia server using the current settings
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            // validate form
            if (!ValidateForm(true))
            {
                // The test uses the relaxed credential rules: empty credentials are allowed, and
                // they select an anonymous test.
                return;
            }
            // switch mouse to hour-glass
            Cursor.Current = Cursors.WaitCursor;

            // see if using username and optional password
            if (radioLocal.Checked)
            {
                // is there a username to use?
                if (string.IsNullOrEmpty(textUserName.Text))
                {
                    // use Telnetia server
                    Connection.TestConnection(textServerUrl.Text);
                }
                else
                {
                    // use Telnetia server with username and password
                    Connection.TestConnectionAndLogin(textServerUrl.Text, textUserName.Text, textPassword.Text);
                }

            }
            else
            {
                // use Telnetia server with windows security
                Connection.TestConnectionAndLoginForWindowsUser(textServerUrl.Text);
            }

            // switch back to normal cursor
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// When the OK button is clicked persist the changes and update the running system.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // validate form
            if (!ValidateForm(false))
            {
                // On failure the dialog stays open, and nothing is applied or saved.
                return;
            }

            // update the options memory state with these new settings
            ApplyOptions();

            // persist the changes
            Connection.SaveOptions();
            // close the form
            DialogResult = DialogResult.OK;
            // ApplyOptions runs before SaveOptions so the saved state includes these edits. Cancel
            // never reaches either call, so Connection.Options is left untouched.
            Close();
        }

        /// <summary>
        /// Tests if the current values entered in the dialog are valid. If test mode then the login
        /// credentials are only checked when any of them are entered.
        /// </summary>
        /// <param name="testMode">If false then the login credentials are checked first</param>
        /// <returns>
        /// true - form validation succeeded
        /// false - form had invalid values 
        /// </returns>
        private bool ValidateForm(bool testMode)
        {
            // clean and correct what has been entered
            textServerUrl.Text = textServerUrl.Text.Replace('\\', '/').Trim();

            // The URL box was already rewritten above, so the trimmed, forward-slash form is what
            // gets validated, tested and saved. Error marks from the previous attempt are cleared
            // so that only the first field failing this pass is flagged. In test mode with all
            // three credential boxes empty, no credentials are checked, and the test goes through
            // TestConnection without a login.
            errorProvider.Clear();

            // check if local credentials are being used
            if (radioLocal.Checked)
            {
                // with these options they can only be required if not in test mode
                if ((!testMode) || (testMode && (!string.IsNullOrEmpty(textUserName.Text)
                    || !string.IsNullOrEmpty(textPassword.Text) || !string.IsNullOrEmpty(textConfirmPassword.Text))))
                {
                    // is there any text for username?
                    if (!ValidateTextBox(textUserName))
                    {
                        return false;
                    }

                    // is there any text for password?
                    if (!ValidateTextBox(textPassword))
                    {
                        return false;
                    }

                    // is the confirmation the same as password?
                    if (textConfirmPassword.Text != textPassword.Text)
                    {
                        // This is an exact, case-sensitive comparison. An empty password never
                        // reaches it, because ValidateTextBox rejects it first.
                        errorProvider.SetError(textConfirmPassword, "Password confirmation failed");
                        textConfirmPassword.Focus();
                        return false;
                    }
                }
            }

            // check server Url
            if (!ValidateServerUrl())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Goes through the process of validating the server url.
        /// </summary>
        /// <returns>
        /// true - the url is valid
        /// false - the url is not valid
        /// </returns>
        private bool ValidateServerUrl()
        {
            // is there any text for server URL?
            if (!ValidateTextBox(textServerUrl))
            {
                // The URL was trimmed before this, so a value of only spaces counts as empty here.
                return false;
            }

            // is it well formed URL?
            if (!Uri.IsWellFormedUriString(textServerUrl.Text, UriKind.Absolute))
            {
                // Only absolute URIs pass, so a bare host such as "server/path" is rejected here.
                errorProvider.SetError(textServerUrl, "Incorrect URL");
                textServerUrl.Focus();
                return false;
            }

            // is it a web URL?
            Uri serverUri = new Uri(textServerUrl.Text);
            if ((serverUri.Scheme != Uri.UriSchemeHttp) && (serverUri.Scheme != Uri.UriSchemeHttps))
            {
                errorProvider.SetError(textServerUrl, "Incorrect URL");
                textServerUrl.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates if a text box contains a value.
        /// </summary>
        /// <param name="textBox">the TextBox to validate</param>
        /// <returns>
        /// true - the text box has text
        /// false - the text box is empty
        /// </returns>
        private bool ValidateTextBox(TextBox textBox)
        {
            // see if the textbox has a value
            if (string.IsNullOrEmpty(textBox.Text))
            {
                // The username and password are not trimmed, so a value made only of spaces is
                // accepted for those boxes.
                errorProvider.SetError(textBox, "No value entered");
                textBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the data entered in the dialog and set the users options to match for Telnetia.
        /// </summary>
        private void ApplyOptions()
        {
            ConnectionOptions options = Connection.Options;
            // apply the download path setting
            options.DownloadPath = textDownloadPath.Text;
            // apply the auto run setting
            options.AutoRun = checkAutoRun.Checked;
            // apply the auto login setting
            options.AutoLogin = checkAutoLogin.Checked;
            // apply the keep alive setting
            options.KeepAlive = checkKeepAlive.Checked;
            // apply the login method setting
            options.LoginWindows = radioWindows.Checked;
            // apply any credentials values
            options.LoginUserName = textUserName.Text;
            options.LoginPassword = textPassword.Text;
            options.LoginPassword = textConfirmPassword.Text;
            // apply the server settings
            options.ServerUrl = textServerUrl.Text;
            // apply the maximum transfers setting
            options.MaxTransfers = (int)numericMaxTransfers.Value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing the container releases it with the
            // form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox textDownloadPath;
        private Button buttonBrowse;
        private Label label3;
        private CheckBox checkAutoRun;
        private CheckBox checkAutoLogin;
        private RadioButton radioWindows;
        private RadioButton radioLocal;
        private Label label4;
        private TextBox textUserName;
        private Label label5;
        private TextBox textPassword;
        private Label label6;
        private TextBox textConfirmPassword;
        private Label label7;
        private Label label8;
        private TextBox textServerUrl;
        private Button buttonTest;
        private Label label9;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// The designer limits the value to 1 to 10. LoadOptions assigns the stored MaxTransfers
        /// directly, and NumericUpDown throws ArgumentOutOfRangeException for a value outside that
        /// range.
        /// </summary>
        private NumericUpDown numericMaxTransfers;
        private ErrorProvider errorProvider;
        private CheckBox checkKeepAlive;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.textDownloadPath = new TextBox();
            this.buttonBrowse = new Button();
            this.label3 = new Label();
            this.checkAutoRun = new CheckBox();
            this.checkAutoLogin = new CheckBox();
            this.radioWindows = new RadioButton();
            this.radioLocal = new RadioButton();
            this.label4 = new Label();
            this.textUserName = new TextBox();
            this.label5 = new Label();
            this.textPassword = new TextBox();
            this.label6 = new Label();
            this.textConfirmPassword = new TextBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.textServerUrl = new TextBox();
            this.buttonTest = new Button();
            this.label9 = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.numericMaxTransfers = new NumericUpDown();
            this.errorProvider = new ErrorProvider(this.components);
            this.checkKeepAlive = new CheckBox();
            ((ISupportInitialize)(this.numericMaxTransfers)).BeginInit();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = Color.FromArgb(76, 76, 76);
            this.label1.Location = new Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(176, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Default Local Download Folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.FromArgb(76, 76, 76);
            this.label2.Location = new Point(10, 37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(89, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "File Storage Path";
            // 
            // textDownloadPath
            // 
            this.textDownloadPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textDownloadPath.ForeColor = Color.FromArgb(76, 76, 76);
            this.textDownloadPath.Location = new Point(107, 34);
            this.textDownloadPath.Name = "textDownloadPath";
            this.textDownloadPath.ReadOnly = true;
            this.textDownloadPath.Size = new Size(214, 21);
            this.textDownloadPath.TabIndex = 2;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(327, 32);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = Color.FromArgb(76, 76, 76);
            this.label3.Location = new Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(91, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Logon Settings";
            // 
            // checkAutoRun
            // 
            this.checkAutoRun.AutoSize = true;
            this.checkAutoRun.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkAutoRun.Location = new Point(12, 91);
            this.checkAutoRun.Name = "checkAutoRun";
            this.checkAutoRun.Size = new Size(326, 17);
            this.checkAutoRun.TabIndex = 5;
            this.checkAutoRun.Text = "Automatically run Telnetia application when I logon to Windows";
            this.checkAutoRun.UseVisualStyleBackColor = true;
            this.checkAutoRun.CheckedChanged += new EventHandler(this.checkAutoRun_CheckedChanged);
            // 
            // checkAutoLogin
            // 
            this.checkAutoLogin.AutoSize = true;
            this.checkAutoLogin.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkAutoLogin.Location = new Point(12, 114);
            this.checkAutoLogin.Name = "checkAutoLogin";
            this.checkAutoLogin.Size = new Size(330, 17);
            this.checkAutoLogin.TabIndex = 6;
            this.checkAutoLogin.Text = "Automatically logon to TelneTia server when I logon to Windows";
            this.checkAutoLogin.UseVisualStyleBackColor = true;
            this.checkAutoLogin.CheckedChanged += new EventHandler(this.checkAutoLogin_CheckedChanged);
            // 
            // radioWindows
            // 
            this.radioWindows.AutoSize = true;
            this.radioWindows.ForeColor = Color.FromArgb(76, 76, 76);
            this.radioWindows.Location = new Point(12, 177);
            this.radioWindows.Name = "radioWindows";
            this.radioWindows.Size = new Size(307, 17);
            this.radioWindows.TabIndex = 7;
            this.radioWindows.TabStop = true;
            this.radioWindows.Text = "Use my windows account username and password to logon";
            this.radioWindows.UseVisualStyleBackColor = true;
            this.radioWindows.CheckedChanged += new EventHandler(this.radioWindows_CheckedChanged);
            // 
            // radioLocal
            // 
            this.radioLocal.AutoSize = true;
            this.radioLocal.ForeColor = Color.FromArgb(76, 76, 76);
            this.radioLocal.Location = new Point(12, 200);
            this.radioLocal.Name = "radioLocal";
            this.radioLocal.Size = new Size(269, 17);
            this.radioLocal.TabIndex = 8;
            this.radioLocal.TabStop = true;
            this.radioLocal.Text = "Use the following username and password to logon";
            this.radioLocal.UseVisualStyleBackColor = true;
            this.radioLocal.CheckedChanged += new EventHandler(this.radioLocal_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.FromArgb(76, 76, 76);
            this.label4.Location = new Point(28, 227);
            this.label4.Name = "label4";
            this.label4.Size = new Size(55, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Username";
            // 
            // textUserName
            // 
            this.textUserName.ForeColor = Color.FromArgb(76, 76, 76);
            this.textUserName.Location = new Point(133, 224);
            this.textUserName.Name = "textUserName";
            this.textUserName.Size = new Size(200, 21);
            this.textUserName.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.FromArgb(76, 76, 76);
            this.label5.Location = new Point(28, 253);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Password";
            // 
            // textPassword
            // 
            this.textPassword.ForeColor = Color.FromArgb(76, 76, 76);
            this.textPassword.Location = new Point(133, 250);
            this.textPassword.Name = "textPassword";
            this.textPassword.Size = new Size(200, 21);
            this.textPassword.TabIndex = 12;
            this.textPassword.UseSystemPasswordChar = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.FromArgb(76, 76, 76);
            this.label6.Location = new Point(28, 279);
            this.label6.Name = "label6";
            this.label6.Size = new Size(99, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Password (confirm)";
            // 
            // textConfirmPassword
            // 
            this.textConfirmPassword.ForeColor = Color.FromArgb(76, 76, 76);
            this.textConfirmPassword.Location = new Point(133, 276);
            this.textConfirmPassword.Name = "textConfirmPassword";
            this.textConfirmPassword.Size = new Size(200, 21);
            this.textConfirmPassword.TabIndex = 14;
            this.textConfirmPassword.UseSystemPasswordChar = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label7.ForeColor = Color.FromArgb(76, 76, 76);
            this.label7.Location = new Point(6, 312);
            this.label7.Name = "label7";
            this.label7.Size = new Size(136, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "TelneTia Server Setting";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.FromArgb(76, 76, 76);
            this.label8.Location = new Point(9, 343);
            this.label8.Name = "label8";
            this.label8.Size = new Size(101, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "TelneTia Server URL";
            // 
            // textServerUrl
            // 
            this.textServerUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textServerUrl.ForeColor = Color.FromArgb(76, 76, 76);
            this.textServerUrl.Location = new Point(115, 340);
            this.textServerUrl.Name = "textServerUrl";
            this.textServerUrl.Size = new Size(276, 21);
            this.textServerUrl.TabIndex = 17;
            // 
            // buttonTest
            // 
            this.buttonTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonTest.Location = new Point(11, 416);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new Size(110, 23);
            this.buttonTest.TabIndex = 18;
            this.buttonTest.Text = "Test Connection";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new EventHandler(this.buttonTest_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = Color.FromArgb(76, 76, 76);
            this.label9.Location = new Point(8, 378);
            this.label9.Name = "label9";
            this.label9.Size = new Size(163, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Maximum simultaneous transfers";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(246, 416);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 21;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(327, 416);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // numericMaxTransfers
            // 
            this.numericMaxTransfers.ForeColor = Color.FromArgb(76, 76, 76);
            this.numericMaxTransfers.Location = new Point(177, 375);
            this.numericMaxTransfers.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericMaxTransfers.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericMaxTransfers.Name = "numericMaxTransfers";
            this.numericMaxTransfers.Size = new Size(60, 21);
            this.numericMaxTransfers.TabIndex = 23;
            this.numericMaxTransfers.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // checkKeepAlive
            // 
            this.checkKeepAlive.AutoSize = true;
            this.checkKeepAlive.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkKeepAlive.Location = new Point(12, 145);
            this.checkKeepAlive.Name = "checkKeepAlive";
            this.checkKeepAlive.Size = new Size(259, 17);
            this.checkKeepAlive.TabIndex = 6;
            this.checkKeepAlive.Text = "Remain logged in even if no activity is performed";
            this.checkKeepAlive.UseVisualStyleBackColor = true;
            this.checkKeepAlive.CheckedChanged += new EventHandler(this.checkAutoLogin_CheckedChanged);
            // 
            // ConnectionOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 451);
            this.Controls.Add(this.numericMaxTransfers);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.textServerUrl);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textConfirmPassword);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textUserName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioLocal);
            this.Controls.Add(this.radioWindows);
            this.Controls.Add(this.checkKeepAlive);
            this.Controls.Add(this.checkAutoLogin);
            this.Controls.Add(this.checkAutoRun);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textDownloadPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connection Options";
            this.Load += new EventHandler(this.ConnectionOptionsForm_Load);
            ((ISupportInitialize)(this.numericMaxTransfers)).EndInit();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
