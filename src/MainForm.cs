using System;
using System.Data;
using System.Windows.Forms;

namespace EmailControl
{
    public partial class MainForm : Form
    {
        // The date kinds of cmbDateKind, in its order: Sent, Received, Due, Deadline.
        readonly string[] dateTables = { "SentDateTable", "ReceiveDateTable", "DueDateTable", "DeadDateTable" };
        readonly string[] dateColumns = { "SentDate", "ReceiveDate", "DueDate", "DeadDate" };
        readonly SQL_Class sql = new SQL_Class();
        // The ID of the current entry, null when there is none.
        string fileID = null;

        public MainForm()
        {
            InitializeComponent();
            cmbField.SelectedIndex = 0;
            cmbDateKind.SelectedIndex = 0;
            sql.sql_addStatuscmb(cmbStatus);
        }

        string DateTable => dateTables[cmbDateKind.SelectedIndex];

        string DateColumn => dateColumns[cmbDateKind.SelectedIndex];

        static string Day(DateTimePicker picker) => picker.Value.ToString("yyyy/MM/dd");

        // The selected date of the list, read back from the form that sql_addDatecmb shows.
        string SelectedDate()
        {
            if (cmbDates.SelectedItem == null) return null;
            return DateTime.ParseExact(cmbDates.SelectedItem.ToString(), "dd, MM(MMM), yyyy", null).ToString("yyyy/MM/dd");
        }

        void RefreshEntry()
        {
            if (fileID != null) cmbStatus.SelectedIndex = sql.sql_checkStatus(fileID);
            RefreshDates();
        }

        void RefreshDates()
        {
            cmbDates.Items.Clear();
            lblCount.Text = lblDays.Text = "";
            if (fileID == null) return;
            sql.sql_addDatecmb(cmbDates, DateColumn, DateTable, fileID);
            try
            {
                lblCount.Text = "Dates: " + sql.sql_countDate(fileID, DateTable);
                lblDays.Text = "Days since latest: " + sql.sql_GetDayPassedDate(fileID, DateTable, DateColumn);
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvEntries_SelectionChanged(object sender, EventArgs e)
        {
            DataRowView row = dgvEntries.CurrentRow?.DataBoundItem as DataRowView;
            if (row == null) return;
            fileID = row["ID"].ToString();
            txtUniversity.Text = row["University"].ToString();
            txtEmail.Text = row["Email_address"].ToString();
            txtProfessor.Text = row["Professor"].ToString();
            txtRI.Text = row["RI"].ToString();
            txtMore.Text = row["MoreDesc"].ToString();
            RefreshEntry();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            sql.data_search(dgvEntries, txtSearch.Text, cmbField.Text);
        }

        private void btnOnDate_Click(object sender, EventArgs e)
        {
            sql.DueDate_search(dgvEntries, Day(dtpDate), DateTable, DateColumn);
        }

        private void btnNoStatus_Click(object sender, EventArgs e)
        {
            sql.DueDate_search_notSetStatus(dgvEntries, "EmailStatusTable");
        }

        private void btnWithDates_Click(object sender, EventArgs e)
        {
            sql.AllDueDate_search(dgvEntries, DateTable);
        }

        private void btnNoReply_Click(object sender, EventArgs e)
        {
            sql.sql_SentnotOneReceived(dgvEntries);
        }

        private void btnAwaitingReply_Click(object sender, EventArgs e)
        {
            sql.sql_SentnotReceivedLately(dgvEntries);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            sql.sql_InsertData(txtUniversity.Text, txtEmail.Text, txtProfessor.Text, txtRI.Text, txtMore.Text, Day(dtpDeadline), chkDeadline.Checked, Day(dtpDue));
            fileID = sql.sql_GetFileID(txtUniversity.Text, txtEmail.Text, txtProfessor.Text, txtRI.Text, txtMore.Text, Day(dtpDeadline), chkDeadline.Checked, Day(dtpDue));
            RefreshEntry();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            sql.sql_UpdateData(txtUniversity.Text, txtEmail.Text, txtProfessor.Text, txtRI.Text, txtMore.Text, fileID);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            sql.sql_deleteFile(fileID);
            foreach (string table in dateTables) sql.sql_deleteDueDate(table, fileID);
            sql.sql_deleteDueDate("EmailStatusTable", fileID);
            fileID = null;
            RefreshEntry();
        }

        private void btnSetStatus_Click(object sender, EventArgs e)
        {
            sql.sql_ChangeStatus(fileID, cmbStatus.SelectedIndex.ToString());
        }

        private void cmbDateKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshDates();
        }

        private void btnAddDate_Click(object sender, EventArgs e)
        {
            sql.sql_InsertEditDate(DateTable, DateColumn, Day(dtpDate), fileID);
            RefreshDates();
        }

        private void btnChangeDate_Click(object sender, EventArgs e)
        {
            sql.sql_UpdateDate(DateTable, DateColumn, Day(dtpDate), fileID, SelectedDate());
            RefreshDates();
        }

        private void btnDeleteDate_Click(object sender, EventArgs e)
        {
            sql.sql_deleteDate(DateTable, DateColumn, fileID, SelectedDate());
            RefreshDates();
        }

        private void btnClearDates_Click(object sender, EventArgs e)
        {
            sql.sql_deleteDueDate(DateTable, fileID);
            RefreshDates();
        }

        private void btnDueToday_Click(object sender, EventArgs e)
        {
            // sql_InsertDuedate hands its errors to the caller.
            try
            {
                sql.sql_InsertDuedate(fileID);
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            RefreshDates();
        }
    }
}
