/*
 * Shows the signed-in user's alerts in a two-column list and deletes the selected ones through the
 * UserPreferences web service. The constructor builds the controls and authenticates one service
 * instance, which every later call reuses. The Load event fills the list. Remove deletes each
 * selected alert and then refills the list from the server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN
{
    /// <summary>
    /// ManageAlertsForm lists the user's document and folder alerts and removes the chosen ones.
    /// </summary>
    public class ManageAlertsForm : Form
    {
        private UserPreferences service;

        public ManageAlertsForm()
        {
            InitializeComponent();

            service = new UserPreferences();
            Connection.AuthenticateService(service);
        }

        private void ManageAlertsForm_Load(object sender, EventArgs e)
        {
            LoadAlerts();
        }

        private void LoadAlerts()
        {
            listAlerts.Items.Clear();
            foreach (AlertInfo alert in service.GetAlerts())
            {
                ListViewItem item = new ListViewItem(alert.Name);
                item.SubItems.Add(alert.IsFolder ? "Folder" : "Document");
                // The AlertInfo is kept in Tag so that buttonRemove_Click can read its Id and
                // IsFolder back from the selected rows.
                item.Tag = alert;
                listAlerts.Items.Add(item);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (ListViewItem item in listAlerts.SelectedItems)
            {
                AlertInfo alert = (AlertInfo)item.Tag;
                service.RemoveAlert(alert.Id, alert.IsFolder);
            }
            // The list is refilled from the service rather than by deleting rows locally, so it
            // shows what the server now holds; with nothing selected this is only a reload.
            LoadAlerts();
            Cursor.Current = Cursors.Default;
        }

        #region Windows Form Designer generated code

        private ListView listAlerts;
        private ColumnHeader columnName;
        private ColumnHeader columnType;
        private Button buttonRemove;
        private Button buttonClose;

        private void InitializeComponent()
        {
            this.listAlerts = new ListView();
            this.columnName = new ColumnHeader();
            this.columnType = new ColumnHeader();
            this.buttonRemove = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // listAlerts
            // 
            this.listAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listAlerts.Columns.AddRange(new ColumnHeader[] { this.columnName, this.columnType });
            this.listAlerts.ForeColor = Color.FromArgb(76, 76, 76);
            this.listAlerts.FullRowSelect = true;
            this.listAlerts.HideSelection = false;
            this.listAlerts.Location = new Point(12, 12);
            this.listAlerts.Name = "listAlerts";
            this.listAlerts.Size = new Size(390, 250);
            this.listAlerts.TabIndex = 0;
            this.listAlerts.View = View.Details;
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 280;
            // 
            // columnType
            // 
            this.columnType.Text = "Type";
            this.columnType.Width = 90;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonRemove.Location = new Point(12, 274);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(75, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(327, 274);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // ManageAlertsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(414, 309);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.listAlerts);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.MinimizeBox = false;
            this.Name = "ManageAlertsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage My Alerts";
            this.Load += new EventHandler(this.ManageAlertsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
