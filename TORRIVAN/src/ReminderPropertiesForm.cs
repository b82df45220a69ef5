/*
 * Shows one ReminderInfo in a dialog, lets the user set its date, frequency and note, and on OK
 * writes them back into the reminder it was given and saves it through the UserPreferences
 * service. The constructor loads the fields into the controls, and OK copies them back before the
 * service call.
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
    /// ReminderPropertiesForm edits a reminder's date, frequency and note for one document and
    /// saves it. A ReminderId of -1 is a new reminder.
    /// </summary>
    public class ReminderPropertiesForm : Form
    {
        private ReminderInfo reminder;

        public ReminderPropertiesForm(ReminderInfo reminder)
        {
            InitializeComponent();
            this.reminder = reminder;

            textDocument.Text = reminder.DocumentName;
            // A new reminder keeps the picker's default of today.
            if (reminder.ReminderId != -1)
            {
                // ReminderDate must lie within the picker's MinDate and MaxDate, or this
                // assignment throws.
                dateReminder.Value = reminder.ReminderDate;
            }
            // The frequencies are listed in their value order, so the index is the value.
            foreach (ReminderFrequency frequency in Enum.GetValues(typeof(ReminderFrequency)))
            {
                comboFrequency.Items.Add(frequency);
            }
            // Frequency must be a valid index into the listed values, or setting SelectedIndex
            // throws.
            comboFrequency.SelectedIndex = reminder.Frequency;
            textNote.Text = reminder.Note;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Date drops the time part, so only the day is stored.
            reminder.ReminderDate = dateReminder.Value.Date;
            // Stores the index as the frequency, relying on the same index-to-value order as the
            // constructor.
            reminder.Frequency = comboFrequency.SelectedIndex;
            reminder.Note = textNote.Text;

            UserPreferences service = new UserPreferences();
            Connection.AuthenticateService(service);
            // The save runs before DialogResult is set, so the dialog only closes after the
            // service call returns.
            service.SetReminder(reminder);

            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private Label label1;
        private TextBox textDocument;
        private Label label2;
        private DateTimePicker dateReminder;
        private Label label3;
        private ComboBox comboFrequency;
        private Label label4;
        private TextBox textNote;
        private Button buttonOK;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textDocument = new TextBox();
            this.label2 = new Label();
            this.dateReminder = new DateTimePicker();
            this.label3 = new Label();
            this.comboFrequency = new ComboBox();
            this.label4 = new Label();
            this.textNote = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.FromArgb(76, 76, 76);
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Document";
            // 
            // textDocument
            // 
            this.textDocument.ForeColor = Color.FromArgb(76, 76, 76);
            this.textDocument.Location = new Point(90, 12);
            this.textDocument.Name = "textDocument";
            this.textDocument.ReadOnly = true;
            this.textDocument.Size = new Size(240, 21);
            this.textDocument.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.FromArgb(76, 76, 76);
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Date";
            // 
            // dateReminder
            // 
            this.dateReminder.Format = DateTimePickerFormat.Short;
            this.dateReminder.Location = new Point(90, 39);
            this.dateReminder.Name = "dateReminder";
            this.dateReminder.Size = new Size(120, 21);
            this.dateReminder.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.FromArgb(76, 76, 76);
            this.label3.Location = new Point(12, 69);
            this.label3.Name = "label3";
            this.label3.Size = new Size(58, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Frequency";
            // 
            // comboFrequency
            // 
            this.comboFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboFrequency.ForeColor = Color.FromArgb(76, 76, 76);
            this.comboFrequency.Location = new Point(90, 66);
            this.comboFrequency.Name = "comboFrequency";
            this.comboFrequency.Size = new Size(120, 21);
            this.comboFrequency.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.FromArgb(76, 76, 76);
            this.label4.Location = new Point(12, 96);
            this.label4.Name = "label4";
            this.label4.Size = new Size(30, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Note";
            // 
            // textNote
            // 
            this.textNote.ForeColor = Color.FromArgb(76, 76, 76);
            this.textNote.Location = new Point(90, 93);
            this.textNote.Multiline = true;
            this.textNote.Name = "textNote";
            this.textNote.ScrollBars = ScrollBars.Vertical;
            this.textNote.Size = new Size(240, 80);
            this.textNote.TabIndex = 7;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(174, 186);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(255, 186);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ReminderPropertiesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(344, 221);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textNote);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboFrequency);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateReminder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textDocument);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReminderPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reminder Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
