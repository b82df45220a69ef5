/*
 * Shows the signed-in user's profile on three tabs and, for local accounts, sends edits back
 * through the user-management web service. The constructor lays out the controls and binds the
 * country list. The Load event then reads Connection.IsDomainUser and fills the controls from
 * either GetDomainUserDetails or GetLocalUserDetails, both keyed by Connection.UserGuid. OK and
 * Apply both go through ApplySettings, which checks the same flag, validates three required fields
 * and rebuilds a LocalUserDetails from every control before calling SetLocalUserDetails. Loading
 * and saving share one rule for comboCountry: index 0 of the full list means no country.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.UserGroupManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Profile dialog for the signed-in user. Directory accounts get read-only fields and skip
    /// saving; local accounts are validated and sent back to the user-management service.
    /// </summary>
    public class UserPreferencesForm : Form
    {
        /// <summary>
        /// Created in InitializeComponent before any control. It stays null if that method never
        /// ran, which is why Dispose checks it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds three pages in the order General, Contact Information, Company Information.
        /// SelectedIndex 0 makes General the page shown first.
        /// </summary>
        private TabControl tab;
        private TabPage tabGeneral;
        private TabPage tabContact;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonApply;
        /// <summary>
        /// Together with textName and textSurname, this is one of the three boxes
        /// ValidateUserSettings requires. The logon name label also has an asterisk, but that box
        /// is never checked because both loaders make it read-only.
        /// </summary>
        private TextBox textEmail;
        private Label label6;
        /// <summary>
        /// Editable as designed, but both load paths make it read-only before the user sees the
        /// form.
        /// </summary>
        private TextBox textLogin;
        private Label label5;
        private TextBox textSurname;
        private Label label4;
        private TextBox textInitials;
        private Label label3;
        private TextBox textName;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Created hidden, along with label8 and label7. Neither loader nor ApplyLocalUserDetails
        /// reads or sets it.
        /// </summary>
        private ComboBox comboZone;
        private Label label8;
        private Label label7;
        private TextBox textZip;
        private Label label14;
        private TextBox textState;
        private Label label13;
        private TextBox textCity;
        private Label label12;
        private TextBox textPOBox;
        private Label label11;
        private TextBox textStreet;
        private Label label10;
        private Label label9;
        private TextBox textFax;
        private Label label23;
        private TextBox textIPPhone;
        private Label label22;
        private TextBox textIM;
        private Label label21;
        private TextBox textPager;
        private Label label20;
        private TextBox textHome;
        private Label label19;
        private TextBox textMobile;
        private Label label18;
        private TextBox textWork;
        private Label label17;
        private Label label16;
        /// <summary>
        /// Bound to the full country list in the constructor, but LoadDomainUserDetails can rebind
        /// it to a single entry. Index 0 is the placeholder only in the full list.
        /// </summary>
        private ComboBox comboCountry;
        private Label label15;
        private TabPage tabCompany;
        private TextBox textWebPage;
        private Label label24;
        private TextBox textDivision;
        private Label label25;
        private TextBox textOffice;
        private Label label26;
        private TextBox textDepartment;
        private Label label27;
        private TextBox textTitle;
        private Label label28;
        private TextBox textCompany;
        private Label label29;
        /// <summary>
        /// Multiline with AcceptsReturn, so Enter inserts a line break here instead of triggering
        /// the form's AcceptButton.
        /// </summary>
        private TextBox textNotes;
        private Label label30;
        private Label label31;
        /// <summary>
        /// Shows one failing field at a time, because ValidateUserSettings clears it first and sets
        /// at most one error per call.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// Disabled for directory accounts and enabled for local ones. Clicking it opens
        /// SetPasswordForm.
        /// </summary>
        private Button buttonPassword;

        /// <summary>
        /// Countries are bound after InitializeComponent, so the bound list takes the place of the
        /// designer's three-item list.
        /// </summary>
        public UserPreferencesForm()
        {
            // Must come first, because PopulateCountriesCombo sets comboCountry.DataSource and
            // comboCountry is null until this runs.
            InitializeComponent();
            // Binding here rather than in Load puts the full list in place before
            // LoadLocalUserDetails tries to select the stored country.
            PopulateCountriesCombo();
        }

        /// <summary>
        /// Builds 25 entries, from GMT-12:00 through GMT to GMT+12:00. For example, i = 5 in the
        /// first loop gives "GMT-05:00". The order is west to east, so list position follows the
        /// offset.
        /// </summary>
        private void PopulateZonesCombo()
        {
            var strings = new List<string>();
            // Counts down so the westernmost offset comes first. The "00" format pads to two
            // digits, so i = 12 gives "GMT-12:00" at index 0.
            for (int i = 12; i >= 1; i--)
                strings.Add(string.Format("GMT-{0:00}:00", i));

            // The zero offset lands at index 12, between the twelve negative and twelve positive
            // entries.
            strings.Add("GMT");

            // Counts up from 1 so positive offsets grow with the index, leaving "GMT+12:00" at
            // index 24.
            for (int i = 1; i <= 12; i++)
                strings.Add(string.Format("GMT+{0:00}:00", i));

            // With DropDownList style the user can only pick one of these strings and cannot type
            // a free value.
            comboZone.DataSource = strings;
        }

        /// <summary>
        /// "Please Select" must stay at index 0. ApplyLocalUserDetails treats index 0 as no country
        /// chosen and leaves CountryRegion unassigned.
        /// </summary>
        private void PopulateCountriesCombo()
        {
            // Countries are stored as their display text, so a saved CountryRegion is exactly one
            // of these strings. Renaming an entry stops an already stored value from matching, and
            // on load it falls back to the placeholder.
            var countryNames = new List<string>();
            countryNames.Add("Please Select");
            countryNames.Add("Afghanistan");
            countryNames.Add("Albania");
            countryNames.Add("Algeria");
            countryNames.Add("Andorra");
            countryNames.Add("Angola");
            countryNames.Add("Antigua");
            countryNames.Add("Argentina");
            countryNames.Add("Armenia");
            countryNames.Add("Australia");
            countryNames.Add("Austria");
            countryNames.Add("Azerbaijan");
            countryNames.Add("Bahamas");
            countryNames.Add("Bahrain");
            countryNames.Add("Bangladesh");
            countryNames.Add("Barbados");
            countryNames.Add("Belarus");
            countryNames.Add("Belgium");
            countryNames.Add("Belize");
            countryNames.Add("Benin");
            countryNames.Add("Bermuda");
            countryNames.Add("Bhutan");
            countryNames.Add("Bolivia");
            countryNames.Add("Bosnia and Herzegovina");
            countryNames.Add("Botswana");
            countryNames.Add("Brazil");
            countryNames.Add("Brunei");
            countryNames.Add("Bulgaria");
            countryNames.Add("Burkina Faso");
            countryNames.Add("Burundi");
            countryNames.Add("Cambodia");
            countryNames.Add("Cameroon");
            countryNames.Add("Canada");
            countryNames.Add("Cape Verde");
            countryNames.Add("Central African Rep.");
            countryNames.Add("Chad");
            countryNames.Add("Chile");
            countryNames.Add("China");
            countryNames.Add("Colombia");
            countryNames.Add("Comoros");
            countryNames.Add("Congo");
            countryNames.Add("Congo-DR");
            countryNames.Add("Costa Rica");
            countryNames.Add("Côte d'Ivoire");
            countryNames.Add("Croatia");
            countryNames.Add("Cuba");
            countryNames.Add("Cyprus");
            countryNames.Add("Czech Rep.");
            countryNames.Add("Denmark");
            countryNames.Add("Djibouti");
            countryNames.Add("Dominica");
            countryNames.Add("Dominican Rep.");
            countryNames.Add("Ecuador");
            countryNames.Add("Egypt");
            countryNames.Add("El Salvador");
            countryNames.Add("Eq. Guinea");
            countryNames.Add("Eritrea");
            countryNames.Add("Estonia");
            countryNames.Add("Ethiopia");
            countryNames.Add("Fiji");
            countryNames.Add("Finland");
            countryNames.Add("Fr. Guiana");
            countryNames.Add("France");
            countryNames.Add("Gabon");
            countryNames.Add("Gambia, The");
            countryNames.Add("Georgia");
            countryNames.Add("Germany");
            countryNames.Add("Ghana");
            countryNames.Add("Greece");
            countryNames.Add("Grenada");
            countryNames.Add("Guatemala");
            countryNames.Add("Guinea");
            countryNames.Add("Guinea-Bissau");
            countryNames.Add("Guyana");
            countryNames.Add("Haiti");
            countryNames.Add("Honduras");
            countryNames.Add("Hungary");
            countryNames.Add("Iceland");
            countryNames.Add("India");
            countryNames.Add("Indonesia");
            countryNames.Add("Iran");
            countryNames.Add("Iraq");
            countryNames.Add("Ireland");
            countryNames.Add("Israel");
            countryNames.Add("Italy");
            countryNames.Add("Jamaica");
            countryNames.Add("Japan");
            countryNames.Add("Jordan");
            countryNames.Add("Kazakhstan");
            countryNames.Add("Kenya");
            countryNames.Add("Kiribati");
            countryNames.Add("Korea, DPR");
            countryNames.Add("Korea, Rep. of");
            countryNames.Add("Kuwait");
            countryNames.Add("Kyrgyzstan");
            countryNames.Add("Lao PDR");
            countryNames.Add("Latvia");
            countryNames.Add("Lebanon");
            countryNames.Add("Lesotho");
            countryNames.Add("Liberia");
            countryNames.Add("Libya");
            countryNames.Add("Liechtenstein");
            countryNames.Add("Lithuania");
            countryNames.Add("Luxembourg");
            countryNames.Add("Macedonia");
            countryNames.Add("Madagascar");
            countryNames.Add("Malawi");
            countryNames.Add("Malaysia");
            countryNames.Add("Maldives");
            countryNames.Add("Mali");
            countryNames.Add("Malta");
            countryNames.Add("Marshall Is.");
            countryNames.Add("Mauritania");
            countryNames.Add("Mauritius");
            countryNames.Add("Mexico");
            countryNames.Add("Micronesia");
            countryNames.Add("Moldova");
            countryNames.Add("Monaco");
            countryNames.Add("Mongolia");
            countryNames.Add("Morocco");
            countryNames.Add("Mozambique");
            countryNames.Add("Myanmar");
            countryNames.Add("Namibia");
            countryNames.Add("Nauru");
            countryNames.Add("Nepal");
            countryNames.Add("Netherlands");
            countryNames.Add("New Zealand");
            countryNames.Add("Nicaragua");
            countryNames.Add("Niger");
            countryNames.Add("Nigeria");
            countryNames.Add("Norway");
            countryNames.Add("Oman");
            countryNames.Add("Pakistan");
            countryNames.Add("Palau");
            countryNames.Add("Panama");
            countryNames.Add("Papua N. Guinea");
            countryNames.Add("Paraguay");
            countryNames.Add("Peru");
            countryNames.Add("Philippines");
            countryNames.Add("Poland");
            countryNames.Add("Portugal");
            countryNames.Add("Qatar");
            countryNames.Add("Romania");
            countryNames.Add("Russian Fed.");
            countryNames.Add("Rwanda");
            countryNames.Add("Samoa");
            countryNames.Add("San Marino");
            countryNames.Add("Sao Tome");
            countryNames.Add("Saudi Arabia");
            countryNames.Add("Senegal");
            countryNames.Add("Serbia and Montenegro");
            countryNames.Add("Seychelles");
            countryNames.Add("Sierra Leone");
            countryNames.Add("Singapore");
            countryNames.Add("Slovakia");
            countryNames.Add("Slovenia");
            countryNames.Add("Solomon Is.");
            countryNames.Add("Somalia");
            countryNames.Add("South Africa");
            countryNames.Add("Spain");
            countryNames.Add("Sri Lanka");
            countryNames.Add("St. Kitts");
            countryNames.Add("St. Lucia");
            countryNames.Add("St. Vincent");
            countryNames.Add("Sudan");
            countryNames.Add("Suriname");
            countryNames.Add("Swaziland");
            countryNames.Add("Sweden");
            countryNames.Add("Switzerland");
            countryNames.Add("Syria");
            countryNames.Add("Tajikistan");
            countryNames.Add("Tanzania");
            countryNames.Add("Thailand");
            countryNames.Add("Timor Leste");
            countryNames.Add("Togo");
            countryNames.Add("Tonga ");
            countryNames.Add("Trinidad and Tobago");
            countryNames.Add("Tunisia");
            countryNames.Add("Turkey");
            countryNames.Add("Turkmenistan");
            countryNames.Add("Tuvalu");
            countryNames.Add("U.A.E.");
            countryNames.Add("Uganda");
            countryNames.Add("Ukraine");
            countryNames.Add("United Kingdom");
            countryNames.Add("Uruguay");
            countryNames.Add("USA");
            countryNames.Add("Uzbekistan");
            countryNames.Add("Vanuatu");
            countryNames.Add("Venezuela");
            countryNames.Add("Viet Nam");
            countryNames.Add("Yemen");
            countryNames.Add("Zambia");
            countryNames.Add("Zimbabwe");

            // Setting SelectedItem later needs an exact string match against these names,
            // including case and the trailing space in "Tonga ".
            comboCountry.DataSource = countryNames;
        }

        /// <summary>
        /// Runs once, before the form is first shown, so the service is called when the dialog
        /// opens rather than when it is constructed.
        /// </summary>
        private void UserPreferencesForm_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        /// <summary>
        /// Both branches call the web service synchronously on the UI thread. The wait cursor
        /// covers that blocking call.
        /// </summary>
        private void LoadSettings()
        {
            Cursor.Current = Cursors.WaitCursor;

            // ApplySettings reads the same flag again, so the account kind chosen here also
            // decides whether saving happens.
            if (Connection.IsDomainUser)
            {
                // Locks every field and disables the country combo and password button.
                LoadDomainUserDetails();
            }
            else
            {
                // Leaves every field but the logon name editable.
                LoadLocalUserDetails();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Directory-managed accounts are shown read-only. Every field gets ReadOnly, and the combo
        /// and password button are disabled.
        /// </summary>
        private void LoadDomainUserDetails()
        {
            // Each loader builds its own proxy and authenticates it before the first call. The
            // proxy is not kept after the method returns.
            var service = new UserGroupManager();
            Connection.AuthenticateService(service);

            // Keyed by Connection.UserGuid, the same key SetLocalUserDetails uses for local
            // accounts.
            var user = service.GetDomainUserDetails(Connection.UserGuid);

            // Assigning null to TextBox.Text yields an empty box, so a missing directory value
            // simply shows as blank.
            textName.Text = user.FirstName;
            textName.ReadOnly = true;

            textInitials.Text = user.Initials;
            textInitials.ReadOnly = true;

            textSurname.Text = user.LastName;
            textSurname.ReadOnly = true;
            textLogin.Text = user.UserName;
            textLogin.ReadOnly = true;

            textEmail.Text = user.Email;
            textEmail.ReadOnly = true;

            textStreet.Text = user.Street;
            textStreet.ReadOnly = true;

            textPOBox.Text = user.POBox;
            textPOBox.ReadOnly = true;

            textCity.Text = user.City;
            textCity.ReadOnly = true;

            textState.Text = user.StateProvince;
            textState.ReadOnly = true;

            textZip.Text = user.ZipPostalCode;
            textZip.ReadOnly = true;

            // Rebinds the combo to a one-item array holding the directory value, so it shows even
            // when that country is not in the fixed list. This replaces the country list for the
            // life of the form.
            comboCountry.DataSource = new[] { user.CountryRegion ?? "" };
            // In this one-item list, index 0 is the directory value, not the placeholder. The
            // placeholder rule never applies here because directory users are never saved.
            comboCountry.SelectedIndex = 0;
            // Disabled rather than made read-only, because ComboBox has no ReadOnly property.
            comboCountry.Enabled = false;

            textWork.Text = user.Work;
            textWork.ReadOnly = true;

            textMobile.Text = user.Mobile;
            textMobile.ReadOnly = true;

            textHome.Text = user.Home;
            textHome.ReadOnly = true;

            textPager.Text = user.Pager;
            textPager.ReadOnly = true;

            textIM.Text = user.InstantMessanger;
            textIM.ReadOnly = true;

            textIPPhone.Text = user.IPPhone;
            textIPPhone.ReadOnly = true;

            textFax.Text = user.Fax;
            textFax.ReadOnly = true;

            textCompany.Text = user.CompanyName;
            textCompany.ReadOnly = true;

            textTitle.Text = user.CompanyTitle;
            textTitle.ReadOnly = true;

            textDepartment.Text = user.Department;
            textDepartment.ReadOnly = true;

            textOffice.Text = user.Office;
            textOffice.ReadOnly = true;

            textDivision.Text = user.Division;
            textDivision.ReadOnly = true;

            textWebPage.Text = user.WebPage;
            textWebPage.ReadOnly = true;

            textNotes.Text = user.Notes;
            textNotes.ReadOnly = true;

            // Password changes are offered only to local accounts.
            buttonPassword.Enabled = false;
        }

        /// <summary>
        /// Local accounts can edit everything except the logon name, which is still read-only.
        /// </summary>
        private void LoadLocalUserDetails()
        {
            var service = new UserGroupManager();
            Connection.AuthenticateService(service);

            var user = service.GetLocalUserDetails(Connection.UserGuid);

            // A null property from the service shows as an empty box. Saving then sends that box's
            // empty text back, not null.
            textName.Text = user.FirstName;
            textInitials.Text = user.Initials;
            textSurname.Text = user.LastName;
            textLogin.Text = user.UserName;
            textLogin.ReadOnly = true;

            textEmail.Text = user.Email;

            textStreet.Text = user.Street;
            textPOBox.Text = user.POBox;
            textCity.Text = user.City;
            textState.Text = user.StateProvince;
            textZip.Text = user.ZipPostalCode;
            // If the stored value is null or not an exact entry in the list, SelectedItem stays
            // null.
            comboCountry.SelectedItem = user.CountryRegion;

            if (comboCountry.SelectedItem == null)
            {
                // Falls back to the "Please Select" placeholder. A stored country that is not in
                // the list then shows as unselected, and saving leaves CountryRegion unassigned.
                comboCountry.SelectedIndex = 0;
            }

            textWork.Text = user.Work;
            textMobile.Text = user.Mobile;
            textHome.Text = user.Home;
            textPager.Text = user.Pager;
            textIM.Text = user.InstantMessanger;
            textIPPhone.Text = user.IPPhone;
            textFax.Text = user.Fax;

            textCompany.Text = user.CompanyName;
            textTitle.Text = user.CompanyTitle;
            textDepartment.Text = user.Department;
            textOffice.Text = user.Office;
            textDivision.Text = user.Division;
            textWebPage.Text = user.WebPage;
            textNotes.Text = user.Notes;

            // Directory accounts get this button disabled in LoadDomainUserDetails.
            buttonPassword.Enabled = true;
        }

        /// <summary>
        /// The dialog closes only when ApplySettings succeeds. On a validation failure it stays
        /// open with the error mark shown.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // AcceptButton is buttonOK, so pressing Enter in any single-line field also runs this
            // handler.
            if (ApplySettings())
            {
                // Setting DialogResult ends a modal ShowDialog. Close also ends the form when it
                // was shown modelessly, where setting DialogResult alone does not close it.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Apply saves without closing, and its result is ignored because validation already marks
        /// the bad field.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // A later OK saves again, sending the whole form a second time.
            ApplySettings();
        }

        /// <summary>
        /// Directory users skip both validation and saving, yet this still returns true. For them
        /// OK only closes the dialog.
        /// </summary>
        private bool ApplySettings()
        {
            // Domain users bypass the required-field checks as well as the save.
            if (!Connection.IsDomainUser)
            {
                // Validation runs before the wait cursor is set, so an early return never leaves
                // the cursor changed.
                if (!ValidateUserSettings())
                {
                    return false;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            // Second check of the same flag. For directory users the cursor is switched and
            // restored with no call in between.
            if (!Connection.IsDomainUser)
            {
                ApplyLocalUserDetails();
            }

            Cursor.Current = Cursors.Default;

            // Also true when nothing was saved, because callers use the result only to decide
            // whether OK closes the dialog.
            return true;
        }

        /// <summary>
        /// Stops at the first missing field, checked in this order: first name, last name, e-mail.
        /// All three are on the General tab, so that tab is brought forward before focusing.
        /// </summary>
        private bool ValidateUserSettings()
        {
            // Clears marks left by an earlier attempt, so only the current failure is flagged.
            errorProvider.Clear();

            // IsNullOrEmpty lets whitespace-only text through as a valid value.
            if (string.IsNullOrEmpty(textName.Text))
            {
                errorProvider.SetError(textName, "Missing required value");
                // Focus cannot move to a control on a page that is not shown, so the tab must
                // switch before Focus is called.
                tab.SelectedTab = tabGeneral;
                textName.Focus();

                return false;
            }

            // Reached only when the first name has text. For example, with both names empty only
            // textName is flagged.
            if (string.IsNullOrEmpty(textSurname.Text))
            {
                errorProvider.SetError(textSurname, "Missing required value");
                tab.SelectedTab = tabGeneral;
                textSurname.Focus();

                return false;
            }

            // Only checks that something was typed; the address format is not checked.
            if (string.IsNullOrEmpty(textEmail.Text))
            {
                errorProvider.SetError(textEmail, "Missing required value");
                tab.SelectedTab = tabGeneral;
                textEmail.Focus();

                return false;
            }

            // All three required boxes held text, and the error marks stay cleared.
            return true;
        }

        /// <summary>
        /// Sends a fresh LocalUserDetails built from every field, so each value on the form is
        /// submitted on every save.
        /// </summary>
        private void ApplyLocalUserDetails()
        {
            // Builds a new proxy for each save, authenticated the same way as in the loaders.
            var service = new UserGroupManager();
            Connection.AuthenticateService(service);

            // Properties not assigned below keep the values this constructor gives them.
            // CountryRegion is the only one that can be left unassigned, and only when the
            // placeholder is selected.
            var user = new LocalUserDetails();

            // Sends the raw text without trimming, so a first name made only of spaces passes
            // validation and is saved as typed.
            user.FirstName = textName.Text;
            user.Initials = textInitials.Text;
            user.LastName = textSurname.Text;
            // UserName comes from the read-only login box, so it is always the value that was
            // loaded.
            user.UserName = textLogin.Text;
            user.Email = textEmail.Text;

            user.Street = textStreet.Text;
            user.POBox = textPOBox.Text;
            user.City = textCity.Text;
            user.StateProvince = textState.Text;
            user.ZipPostalCode = textZip.Text;

            // Index 0 is the placeholder, so CountryRegion is set only when a real country is
            // chosen.
            if (comboCountry.SelectedIndex > 0)
            {
                // For a DropDownList combo bound to strings, Text is the selected string, for
                // example "Canada".
                user.CountryRegion = comboCountry.Text;
            }

            user.Work = textWork.Text;
            user.Mobile = textMobile.Text;
            user.Home = textHome.Text;
            user.Pager = textPager.Text;
            user.InstantMessanger = textIM.Text;
            user.IPPhone = textIPPhone.Text;
            user.Fax = textFax.Text;

            user.CompanyName = textCompany.Text;
            user.CompanyTitle = textTitle.Text;
            user.Department = textDepartment.Text;
            user.Office = textOffice.Text;
            user.Division = textDivision.Text;
            user.WebPage = textWebPage.Text;
            user.Notes = textNotes.Text;

            // A synchronous call on the UI thread, made under the wait cursor set in
            // ApplySettings, using the same UserGuid that loaded the form.
            service.SetLocalUserDetails(Connection.UserGuid, user);
        }

        private void buttonPassword_Click(object sender, EventArgs e)
        {
            // Setting Owner and passing this to ShowDialog keeps the password dialog modal over
            // this form.
            var form = new SetPasswordForm { Owner = this };
            // Blocks until the password dialog closes. Its DialogResult is not checked, so this
            // form's fields are not reloaded afterwards.
            form.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            form.Dispose();
        }

        /// <summary>
        /// disposing is false when this is called from the finalizer, and then only the base
        /// cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns errorProvider, so disposing it here releases the provider too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Form disposes its child controls, including the tab control, its pages and
            // every text box.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Time Zone label, heading and combo are created hidden, and
        /// comboCountry's designer items are replaced in the constructor. CancelButton relies on
        /// buttonCancel's DialogResult to close without saving.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            tab = new TabControl();
            tabGeneral = new TabPage();
            buttonPassword = new Button();
            comboZone = new ComboBox();
            label8 = new Label();
            label7 = new Label();
            textEmail = new TextBox();
            label6 = new Label();
            textLogin = new TextBox();
            label5 = new Label();
            textSurname = new TextBox();
            label4 = new Label();
            textInitials = new TextBox();
            label3 = new Label();
            textName = new TextBox();
            label2 = new Label();
            label1 = new Label();
            tabContact = new TabPage();
            textFax = new TextBox();
            label23 = new Label();
            textIPPhone = new TextBox();
            label22 = new Label();
            textIM = new TextBox();
            label21 = new Label();
            textPager = new TextBox();
            label20 = new Label();
            textHome = new TextBox();
            label19 = new Label();
            textMobile = new TextBox();
            label18 = new Label();
            textWork = new TextBox();
            label17 = new Label();
            label16 = new Label();
            comboCountry = new ComboBox();
            label15 = new Label();
            textZip = new TextBox();
            label14 = new Label();
            textState = new TextBox();
            label13 = new Label();
            textCity = new TextBox();
            label12 = new Label();
            textPOBox = new TextBox();
            label11 = new Label();
            textStreet = new TextBox();
            label10 = new Label();
            label9 = new Label();
            tabCompany = new TabPage();
            label31 = new Label();
            textNotes = new TextBox();
            label30 = new Label();
            textWebPage = new TextBox();
            label24 = new Label();
            textDivision = new TextBox();
            label25 = new Label();
            textOffice = new TextBox();
            label26 = new Label();
            textDepartment = new TextBox();
            label27 = new Label();
            textTitle = new TextBox();
            label28 = new Label();
            textCompany = new TextBox();
            label29 = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            buttonApply = new Button();
            errorProvider = new ErrorProvider(components);
            tab.SuspendLayout();
            tabGeneral.SuspendLayout();
            tabContact.SuspendLayout();
            tabCompany.SuspendLayout();
            ((ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();

            // tab
            tab.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tab.Controls.Add(tabGeneral);
            tab.Controls.Add(tabContact);
            tab.Controls.Add(tabCompany);
            tab.Location = new Point(12, 12);
            tab.Name = "tab";
            tab.SelectedIndex = 0;
            tab.Size = new Size(406, 452);
            tab.TabIndex = 0;

            // tabGeneral
            tabGeneral.Controls.Add(buttonPassword);
            tabGeneral.Controls.Add(comboZone);
            tabGeneral.Controls.Add(label8);
            tabGeneral.Controls.Add(label7);
            tabGeneral.Controls.Add(textEmail);
            tabGeneral.Controls.Add(label6);
            tabGeneral.Controls.Add(textLogin);
            tabGeneral.Controls.Add(label5);
            tabGeneral.Controls.Add(textSurname);
            tabGeneral.Controls.Add(label4);
            tabGeneral.Controls.Add(textInitials);
            tabGeneral.Controls.Add(label3);
            tabGeneral.Controls.Add(textName);
            tabGeneral.Controls.Add(label2);
            tabGeneral.Controls.Add(label1);
            tabGeneral.Location = new Point(4, 22);
            tabGeneral.Name = "tabGeneral";
            tabGeneral.Padding = new Padding(3);
            tabGeneral.Size = new Size(398, 426);
            tabGeneral.TabIndex = 0;
            tabGeneral.Text = "General";
            tabGeneral.UseVisualStyleBackColor = true;

            // buttonPassword
            buttonPassword.Location = new Point(112, 142);
            buttonPassword.Name = "buttonPassword";
            buttonPassword.Size = new Size(130, 23);
            buttonPassword.TabIndex = 14;
            buttonPassword.Text = "Change Password...";
            buttonPassword.UseVisualStyleBackColor = true;
            buttonPassword.Click += new EventHandler(buttonPassword_Click);

            // comboZone
            comboZone.DropDownStyle = ComboBoxStyle.DropDownList;
            comboZone.FormattingEnabled = true;
            comboZone.Location = new Point(112, 206);
            comboZone.Name = "comboZone";
            comboZone.Size = new Size(100, 21);
            comboZone.TabIndex = 13;
            comboZone.Visible = false;

            // label8
            label8.AutoSize = true;
            label8.Location = new Point(6, 209);
            label8.Name = "label8";
            label8.Size = new Size(56, 13);
            label8.TabIndex = 12;
            label8.Text = "Time Zone";
            label8.Visible = false;

            // label7
            label7.AutoSize = true;
            label7.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label7.Location = new Point(3, 181);
            label7.Name = "label7";
            label7.Size = new Size(129, 13);
            label7.TabIndex = 11;
            label7.Text = "Environment Settings";
            label7.Visible = false;

            // textEmail
            textEmail.Location = new Point(112, 112);
            textEmail.Name = "textEmail";
            textEmail.Size = new Size(149, 21);
            textEmail.TabIndex = 10;

            // label6
            label6.AutoSize = true;
            label6.Location = new Point(6, 115);
            label6.Name = "label6";
            label6.Size = new Size(44, 13);
            label6.TabIndex = 9;
            label6.Text = "E-mail *";

            // textLogin
            textLogin.Location = new Point(112, 85);
            textLogin.Name = "textLogin";
            textLogin.Size = new Size(149, 21);
            textLogin.TabIndex = 8;

            // label5
            label5.AutoSize = true;
            label5.Location = new Point(6, 88);
            label5.Name = "label5";
            label5.Size = new Size(100, 13);
            label5.TabIndex = 7;
            label5.Text = "User Logon Name *";

            // textSurname
            textSurname.Location = new Point(112, 58);
            textSurname.Name = "textSurname";
            textSurname.Size = new Size(149, 21);
            textSurname.TabIndex = 6;

            // label4
            label4.AutoSize = true;
            label4.Location = new Point(6, 61);
            label4.Name = "label4";
            label4.Size = new Size(65, 13);
            label4.TabIndex = 5;
            label4.Text = "Last name *";

            // textInitials
            textInitials.Location = new Point(318, 31);
            textInitials.Name = "textInitials";
            textInitials.Size = new Size(70, 21);
            textInitials.TabIndex = 4;

            // label3
            label3.AutoSize = true;
            label3.Location = new Point(274, 34);
            label3.Name = "label3";
            label3.Size = new Size(38, 13);
            label3.TabIndex = 3;
            label3.Text = "Initials";

            // textName
            textName.Location = new Point(112, 31);
            textName.Name = "textName";
            textName.Size = new Size(149, 21);
            textName.TabIndex = 2;

            // label2
            label2.AutoSize = true;
            label2.Location = new Point(6, 34);
            label2.Name = "label2";
            label2.Size = new Size(66, 13);
            label2.TabIndex = 1;
            label2.Text = "First name *";

            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(91, 13);
            label1.TabIndex = 0;
            label1.Text = "Logon Settings";

            // tabContact
            tabContact.Controls.Add(textFax);
            tabContact.Controls.Add(label23);
            tabContact.Controls.Add(textIPPhone);
            tabContact.Controls.Add(label22);
            tabContact.Controls.Add(textIM);
            tabContact.Controls.Add(label21);
            tabContact.Controls.Add(textPager);
            tabContact.Controls.Add(label20);
            tabContact.Controls.Add(textHome);
            tabContact.Controls.Add(label19);
            tabContact.Controls.Add(textMobile);
            tabContact.Controls.Add(label18);
            tabContact.Controls.Add(textWork);
            tabContact.Controls.Add(label17);
            tabContact.Controls.Add(label16);
            tabContact.Controls.Add(comboCountry);
            tabContact.Controls.Add(label15);
            tabContact.Controls.Add(textZip);
            tabContact.Controls.Add(label14);
            tabContact.Controls.Add(textState);
            tabContact.Controls.Add(label13);
            tabContact.Controls.Add(textCity);
            tabContact.Controls.Add(label12);
            tabContact.Controls.Add(textPOBox);
            tabContact.Controls.Add(label11);
            tabContact.Controls.Add(textStreet);
            tabContact.Controls.Add(label10);
            tabContact.Controls.Add(label9);
            tabContact.Location = new Point(4, 22);
            tabContact.Name = "tabContact";
            tabContact.Padding = new Padding(3);
            tabContact.Size = new Size(398, 426);
            tabContact.TabIndex = 1;
            tabContact.Text = "Contact Information";
            tabContact.UseVisualStyleBackColor = true;

            // textFax
            textFax.Location = new Point(134, 383);
            textFax.Name = "textFax";
            textFax.Size = new Size(180, 21);
            textFax.TabIndex = 27;

            // label23
            label23.AutoSize = true;
            label23.Location = new Point(6, 386);
            label23.Name = "label23";
            label23.Size = new Size(25, 13);
            label23.TabIndex = 26;
            label23.Text = "Fax";

            // textIPPhone
            textIPPhone.Location = new Point(134, 356);
            textIPPhone.Name = "textIPPhone";
            textIPPhone.Size = new Size(180, 21);
            textIPPhone.TabIndex = 25;

            // label22
            label22.AutoSize = true;
            label22.Location = new Point(6, 359);
            label22.Name = "label22";
            label22.Size = new Size(50, 13);
            label22.TabIndex = 24;
            label22.Text = "IP Phone";

            // textIM
            textIM.Location = new Point(134, 329);
            textIM.Name = "textIM";
            textIM.Size = new Size(180, 21);
            textIM.TabIndex = 23;

            // label21
            label21.AutoSize = true;
            label21.Location = new Point(6, 332);
            label21.Name = "label21";
            label21.Size = new Size(97, 13);
            label21.TabIndex = 22;
            label21.Text = "Instant Messenger";

            // textPager
            textPager.Location = new Point(134, 302);
            textPager.Name = "textPager";
            textPager.Size = new Size(180, 21);
            textPager.TabIndex = 21;

            // label20
            label20.AutoSize = true;
            label20.Location = new Point(6, 305);
            label20.Name = "label20";
            label20.Size = new Size(35, 13);
            label20.TabIndex = 20;
            label20.Text = "Pager";

            // textHome
            textHome.Location = new Point(134, 275);
            textHome.Name = "textHome";
            textHome.Size = new Size(180, 21);
            textHome.TabIndex = 19;

            // label19
            label19.AutoSize = true;
            label19.Location = new Point(6, 278);
            label19.Name = "label19";
            label19.Size = new Size(34, 13);
            label19.TabIndex = 18;
            label19.Text = "Home";

            // textMobile
            textMobile.Location = new Point(134, 248);
            textMobile.Name = "textMobile";
            textMobile.Size = new Size(180, 21);
            textMobile.TabIndex = 17;

            // label18
            label18.AutoSize = true;
            label18.Location = new Point(6, 251);
            label18.Name = "label18";
            label18.Size = new Size(37, 13);
            label18.TabIndex = 16;
            label18.Text = "Mobile";

            // textWork
            textWork.Location = new Point(134, 221);
            textWork.Name = "textWork";
            textWork.Size = new Size(180, 21);
            textWork.TabIndex = 15;

            // label17
            label17.AutoSize = true;
            label17.Location = new Point(6, 224);
            label17.Name = "label17";
            label17.Size = new Size(32, 13);
            label17.TabIndex = 14;
            label17.Text = "Work";

            // label16
            label16.AutoSize = true;
            label16.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label16.Location = new Point(3, 197);
            label16.Name = "label16";
            label16.Size = new Size(102, 13);
            label16.TabIndex = 13;
            label16.Text = "Telephones && IM";

            // comboCountry
            comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCountry.FormattingEnabled = true;
            comboCountry.Items.AddRange(new object[] { "Please Select", "Canada", "Poland" });
            comboCountry.Location = new Point(134, 166);
            comboCountry.MaxDropDownItems = 15;
            comboCountry.Name = "comboCountry";
            comboCountry.Size = new Size(180, 21);
            comboCountry.TabIndex = 12;

            // label15
            label15.AutoSize = true;
            label15.Location = new Point(6, 169);
            label15.Name = "label15";
            label15.Size = new Size(122, 13);
            label15.TabIndex = 11;
            label15.Text = "Country/Region (select)";

            // textZip
            textZip.Location = new Point(134, 139);
            textZip.Name = "textZip";
            textZip.Size = new Size(180, 21);
            textZip.TabIndex = 10;

            // label14
            label14.AutoSize = true;
            label14.Location = new Point(6, 142);
            label14.Name = "label14";
            label14.Size = new Size(82, 13);
            label14.TabIndex = 9;
            label14.Text = "Zip/Postal Code";

            // textState
            textState.Location = new Point(134, 112);
            textState.Name = "textState";
            textState.Size = new Size(180, 21);
            textState.TabIndex = 8;

            // label13
            label13.AutoSize = true;
            label13.Location = new Point(6, 115);
            label13.Name = "label13";
            label13.Size = new Size(78, 13);
            label13.TabIndex = 7;
            label13.Text = "State/Province";

            // textCity
            textCity.Location = new Point(134, 85);
            textCity.Name = "textCity";
            textCity.Size = new Size(180, 21);
            textCity.TabIndex = 6;

            // label12
            label12.AutoSize = true;
            label12.Location = new Point(6, 88);
            label12.Name = "label12";
            label12.Size = new Size(26, 13);
            label12.TabIndex = 5;
            label12.Text = "City";

            // textPOBox
            textPOBox.Location = new Point(134, 58);
            textPOBox.Name = "textPOBox";
            textPOBox.Size = new Size(180, 21);
            textPOBox.TabIndex = 4;

            // label11
            label11.AutoSize = true;
            label11.Location = new Point(6, 61);
            label11.Name = "label11";
            label11.Size = new Size(42, 13);
            label11.TabIndex = 3;
            label11.Text = "PO Box";

            // textStreet
            textStreet.Location = new Point(134, 31);
            textStreet.Name = "textStreet";
            textStreet.Size = new Size(180, 21);
            textStreet.TabIndex = 2;

            // label10
            label10.AutoSize = true;
            label10.Location = new Point(6, 34);
            label10.Name = "label10";
            label10.Size = new Size(37, 13);
            label10.TabIndex = 1;
            label10.Text = "Street";

            // label9
            label9.AutoSize = true;
            label9.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label9.Location = new Point(3, 6);
            label9.Name = "label9";
            label9.Size = new Size(53, 13);
            label9.TabIndex = 0;
            label9.Text = "Address";

            // tabCompany
            tabCompany.Controls.Add(label31);
            tabCompany.Controls.Add(textNotes);
            tabCompany.Controls.Add(label30);
            tabCompany.Controls.Add(textWebPage);
            tabCompany.Controls.Add(label24);
            tabCompany.Controls.Add(textDivision);
            tabCompany.Controls.Add(label25);
            tabCompany.Controls.Add(textOffice);
            tabCompany.Controls.Add(label26);
            tabCompany.Controls.Add(textDepartment);
            tabCompany.Controls.Add(label27);
            tabCompany.Controls.Add(textTitle);
            tabCompany.Controls.Add(label28);
            tabCompany.Controls.Add(textCompany);
            tabCompany.Controls.Add(label29);
            tabCompany.Location = new Point(4, 22);
            tabCompany.Name = "tabCompany";
            tabCompany.Padding = new Padding(3);
            tabCompany.Size = new Size(398, 426);
            tabCompany.TabIndex = 2;
            tabCompany.Text = "Company Information";
            tabCompany.UseVisualStyleBackColor = true;

            // label31
            label31.AutoSize = true;
            label31.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label31.Location = new Point(3, 6);
            label31.Name = "label31";
            label31.Size = new Size(131, 13);
            label31.TabIndex = 40;
            label31.Text = "Company Information";

            // textNotes
            textNotes.AcceptsReturn = true;
            textNotes.Location = new Point(94, 194);
            textNotes.Multiline = true;
            textNotes.Name = "textNotes";
            textNotes.Size = new Size(294, 80);
            textNotes.TabIndex = 39;

            // label30
            label30.AutoSize = true;
            label30.Location = new Point(6, 197);
            label30.Name = "label30";
            label30.Size = new Size(35, 13);
            label30.TabIndex = 38;
            label30.Text = "Notes";

            // textWebPage
            textWebPage.Location = new Point(94, 167);
            textWebPage.Name = "textWebPage";
            textWebPage.Size = new Size(180, 21);
            textWebPage.TabIndex = 37;

            // label24
            label24.AutoSize = true;
            label24.Location = new Point(6, 169);
            label24.Name = "label24";
            label24.Size = new Size(53, 13);
            label24.TabIndex = 36;
            label24.Text = "WebPage";

            // textDivision
            textDivision.Location = new Point(94, 139);
            textDivision.Name = "textDivision";
            textDivision.Size = new Size(180, 21);
            textDivision.TabIndex = 35;

            // label25
            label25.AutoSize = true;
            label25.Location = new Point(6, 142);
            label25.Name = "label25";
            label25.Size = new Size(43, 13);
            label25.TabIndex = 34;
            label25.Text = "Division";

            // textOffice
            textOffice.Location = new Point(94, 112);
            textOffice.Name = "textOffice";
            textOffice.Size = new Size(180, 21);
            textOffice.TabIndex = 33;

            // label26
            label26.AutoSize = true;
            label26.Location = new Point(6, 115);
            label26.Name = "label26";
            label26.Size = new Size(36, 13);
            label26.TabIndex = 32;
            label26.Text = "Office";

            // textDepartment
            textDepartment.Location = new Point(94, 85);
            textDepartment.Name = "textDepartment";
            textDepartment.Size = new Size(180, 21);
            textDepartment.TabIndex = 31;

            // label27
            label27.AutoSize = true;
            label27.Location = new Point(6, 88);
            label27.Name = "label27";
            label27.Size = new Size(64, 13);
            label27.TabIndex = 30;
            label27.Text = "Department";

            // textTitle
            textTitle.Location = new Point(94, 58);
            textTitle.Name = "textTitle";
            textTitle.Size = new Size(180, 21);
            textTitle.TabIndex = 29;

            // label28
            label28.AutoSize = true;
            label28.Location = new Point(6, 64);
            label28.Name = "label28";
            label28.Size = new Size(27, 13);
            label28.TabIndex = 28;
            label28.Text = "Title";

            // textCompany
            textCompany.Location = new Point(94, 31);
            textCompany.Name = "textCompany";
            textCompany.Size = new Size(180, 21);
            textCompany.TabIndex = 27;

            // label29
            label29.AutoSize = true;
            label29.Location = new Point(6, 34);
            label29.Name = "label29";
            label29.Size = new Size(82, 13);
            label29.TabIndex = 26;
            label29.Text = "Company Name";

            // buttonOK
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(175, 478);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            // buttonCancel
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(259, 478);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // buttonApply
            buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonApply.Location = new Point(343, 478);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(75, 23);
            buttonApply.TabIndex = 3;
            buttonApply.Text = "Apply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);

            // errorProvider
            errorProvider.ContainerControl = this;

            // UserPreferencesForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(430, 513);
            Controls.Add(buttonApply);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(tab);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserPreferencesForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "My User Preferences";
            Load += new EventHandler(UserPreferencesForm_Load);
            tab.ResumeLayout(false);
            tabGeneral.ResumeLayout(false);
            tabGeneral.PerformLayout();
            tabContact.ResumeLayout(false);
            tabContact.PerformLayout();
            tabCompany.ResumeLayout(false);
            tabCompany.PerformLayout();
            ((ISupportInitialize)errorProvider).EndInit();
            ResumeLayout(false);
        }
    }
}
