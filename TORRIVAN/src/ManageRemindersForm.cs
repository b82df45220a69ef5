/*
 * Shows the user's reminders in a four-column list of document, date, frequency and note, and lets
 * the user edit or delete them through the UserPreferences web service. One authenticated service
 * instance, made in the constructor, serves every call, and the Load event fills the list. Edit,
 * reached by the button or by a double-click, opens ReminderPropertiesForm for the first selected
 * reminder and reloads only when that dialog returns OK. Remove deletes every selected reminder
 * and then reloads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaZo.TelneTia.DataObjects;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN
{
    /// <summary>
    /// ManageRemindersForm lists the user's reminders, edits them through ReminderPropertiesForm
    /// and removes the chosen ones. Reminders are added from a document's row menu.
    /// </summary>
    public class ManageRemindersForm : Form
    {
        private UserPreferences service;

        public ManageRemindersForm()
        {
            InitializeComponent();

            service = new UserPreferences();
            Connection.AuthenticateService(service);
        }

        private void ManageRemindersForm_Load(object sender, EventArgs e)
        {
            LoadReminders();
        }

        private void LoadReminders()
        {
            listReminders.Items.Clear();
            foreach (ReminderInfo reminder in service.GetReminders())
            {
                ListViewItem item = new ListViewItem(reminder.DocumentName);
                item.SubItems.Add(reminder.ReminderDate.ToShortDateString());
                // Frequency is cast to the ReminderFrequency enum so the column shows the member's
                // name rather than its number.
                item.SubItems.Add(((ReminderFrequency)reminder.Frequency).ToString());
                item.SubItems.Add(reminder.Note);
                // Edit passes this ReminderInfo from Tag to the dialog, and Remove takes its
                // ReminderId from it.
                item.Tag = reminder;
                listReminders.Items.Add(item);
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Double-clicks on the list also land here, so nothing happens when no row is
            // selected; when several rows are selected, only the first is edited.
            if (listReminders.SelectedItems.Count > 0)
            {
                ReminderPropertiesForm form = new ReminderPropertiesForm((ReminderInfo)listReminders.SelectedItems[0].Tag);
                form.Owner = this;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadReminders();
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (ListViewItem item in listReminders.SelectedItems)
            {
                service.RemoveReminder(((ReminderInfo)item.Tag).ReminderId);
            }
            LoadReminders();
            Cursor.Current = Cursors.Default;
        }

        #region Windows Form Designer generated code

        private ListView listReminders;
        private ColumnHeader columnDocument;
        private ColumnHeader columnDate;
        private ColumnHeader columnFrequency;
        private ColumnHeader columnNote;
        private Button buttonEdit;
        private Button buttonRemove;
        private Button buttonClose;

        private void InitializeComponent()
        {
            this.listReminders = new ListView();
            this.columnDocument = new ColumnHeader();
            this.columnDate = new ColumnHeader();
            this.columnFrequency = new ColumnHeader();
            this.columnNote = new ColumnHeader();
            this.buttonEdit = new Button();
            this.buttonRemove = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // listReminders
            // 
            this.listReminders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listReminders.Columns.AddRange(new ColumnHeader[] { this.columnDocument, this.columnDate, this.columnFrequency, this.columnNote });
            this.listReminders.ForeColor = Color.FromArgb(76, 76, 76);
            this.listReminders.FullRowSelect = true;
            this.listReminders.HideSelection = false;
            this.listReminders.Location = new Point(12, 12);
            this.listReminders.Name = "listReminders";
            this.listReminders.Size = new Size(490, 250);
            this.listReminders.TabIndex = 0;
            this.listReminders.View = View.Details;
            this.listReminders.DoubleClick += new EventHandler(this.buttonEdit_Click);
            // 
            // columnDocument
            // 
            this.columnDocument.Text = "Document";
            this.columnDocument.Width = 180;
            // 
            // columnDate
            // 
            this.columnDate.Text = "Date";
            this.columnDate.Width = 80;
            // 
            // columnFrequency
            // 
            this.columnFrequency.Text = "Frequency";
            this.columnFrequency.Width = 80;
            // 
            // columnNote
            // 
            this.columnNote.Text = "Note";
            this.columnNote.Width = 130;
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonEdit.Location = new Point(12, 274);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new Size(75, 23);
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonRemove.Location = new Point(93, 274);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(75, 23);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(427, 274);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // ManageRemindersForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(514, 309);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.listReminders);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.MinimizeBox = false;
            this.Name = "ManageRemindersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage My Reminders";
            this.Load += new EventHandler(this.ManageRemindersForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
