/*
 * Wraps one SqlConnection, built from a named connection string in the application config, and
 * each method opens it, runs its commands and closes it again in a finally block, so no connection
 * stays open between calls. The grid-filling methods return InfoTable rows left-joined to their
 * deadline and due-date rows, turn off column auto-generation and bind a DataView. The write
 * methods insert, update or delete rows in InfoTable and in the date and status tables, all keyed
 * by the InfoTable ID passed as a string. Most methods catch any exception and show a message box
 * instead; sql_countDate, sql_GetDayPassedDate and sql_InsertDuedate let exceptions reach the
 * caller. sql_ChangeStatus first calls sql_checkStatus, which opens and closes the same connection
 * before sql_ChangeStatus reopens it.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.IO;

namespace EmailControl
{
    /// <summary>
    /// Instances hold no state other than the connection, so a caller may create one per use or
    /// keep one, as long as no two calls on the same instance run at once.
    /// </summary>
    class SQL_Class
    {
        /// <summary>
        /// The lookup returns null when the config has no entry by this name, and reading
        /// ConnectionString then throws, so creating an instance fails in that case.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["EmailControl.Properties.Settings.ApplyEmailConnectionString"].ConnectionString);

        /// <summary>
        /// SearchField is joined into the SQL text as a column of InfoTable, while SearchText goes
        /// in as a parameter wrapped in % on both sides. It therefore matches any value containing
        /// the text: SearchField "University" with "Tech" keeps every entry whose University holds
        /// "Tech" anywhere. Because of the two left joins, an entry appears once per pairing of its
        /// deadline and due rows, and an entry with neither still appears, with null dates.
        /// </summary>
        public void data_search(DataGridView dgv, string SearchText, string SearchField)
        {
            SqlCommand cmd;
            SqlDataAdapter adapter;
            DataTable dt;

            try
            {
                // Calling Open on a connection that is already open throws
                // InvalidOperationException, so an open connection is closed first to give Open a
                // closed one.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                cmd = new SqlCommand("SELECT i.ID,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,s.DueDate " +
                    "FROM InfoTable i " +
                    "LEFT JOIN DeadDateTable d ON i.ID = d.ID " +
                    "LEFT JOIN DueDateTable s ON i.ID = s.ID where i." + SearchField + " like N'%' + @Search + N'%'", conn);
                cmd.Parameters.AddWithValue("@Search", SearchText);
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                dt = new DataTable();
                // Fill runs the SELECT and loads its rows. The connection is already open, so Fill
                // leaves it open, and the finally block closes it.
                adapter.Fill(dt);

                // With auto-generation off, only the grid's own predefined columns show, filled
                // through their DataPropertyName from the query's column names, so renaming a
                // column in the SQL empties the matching grid column.
                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = dt.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                dt.Dispose();
            }
            catch
            {
                // DataSource is only assigned after the query succeeds, so on any failure the grid
                // keeps whatever it showed before.
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// dTable names a date table and dColumn one of its columns. An entry is listed when at
        /// least one of its rows in that table has that column equal to DateValue. The IN test does
        /// not multiply rows, so an entry with three matching dates is still listed once per
        /// deadline and due pairing, not three times.
        /// </summary>
        public void DueDate_search(DataGridView dgv, string DateValue, string dTable, string dColumn)
        {
            SqlCommand cmd; SqlDataAdapter adapter; DataTable data;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                cmd = new SqlCommand("SELECT i.ID,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,s.DueDate " +
                    "FROM InfoTable i " +
                    "LEFT JOIN DeadDateTable d ON i.ID = d.ID " +
                    "LEFT JOIN DueDateTable s ON i.ID = s.ID where i.ID in(Select ID from " + dTable + " where " + dColumn + "=@DateValue)", conn);
                cmd.Parameters.AddWithValue("@DateValue", DateValue);
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                data = new DataTable();
                adapter.Fill(data);

                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = data.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                data.Dispose();
            }
            catch
            {
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// This is the complement of AllDueDate_search: it lists the entries with no row at all in
        /// dTable. Passing EmailStatusTable, for example, lists the entries that hold no status
        /// row, which is the state sql_ChangeStatus leaves after index "0".
        /// </summary>
        public void DueDate_search_notSetStatus(DataGridView dgv, string dTable)
        {
            SqlCommand cmd; SqlDataAdapter adapter; DataTable data;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                cmd = new SqlCommand("SELECT i.ID,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,s.DueDate " +
                    "FROM InfoTable i " +
                    "LEFT JOIN DeadDateTable d ON i.ID = d.ID " +
                    "LEFT JOIN DueDateTable s ON i.ID = s.ID where i.ID not in(Select ID from " + dTable + ")", conn);
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                data = new DataTable();
                adapter.Fill(data);

                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = data.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                data.Dispose();
            }
            catch
            {
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Lists each entry that has at least one row in dTable, whatever the dates in it.
        /// </summary>
        public void AllDueDate_search(DataGridView dgv, string dTable)
        {
            SqlCommand cmd; SqlDataAdapter adapter; DataTable data;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                cmd = new SqlCommand("SELECT i.ID,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,s.DueDate " +
                    "FROM InfoTable i " +
                    "LEFT JOIN DeadDateTable d ON i.ID = d.ID " +
                    "LEFT JOIN DueDateTable s ON i.ID = s.ID where i.ID in(Select ID from " + dTable + ")", conn);
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                data = new DataTable();
                adapter.Fill(data);

                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = data.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                data.Dispose();
            }
            catch
            {
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs three steps on one open connection: it inserts the InfoTable row with RegDate set
        /// to today, looks up the ID the database gave that row, and then writes the deadline row
        /// (only when deadValid) and the due row under that ID. If a later step throws, the rows
        /// already inserted remain and only the error message is shown.
        /// </summary>
        public void sql_InsertData(string Uni, string EmailAdd, string Prof, string RI
            , string MoreDesc, string deadDate, bool deadValid, string SetDate)
        {
            string FileID = null;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("insert into [InfoTable] (Email_address,University,Professor,RI,RegDate,MoreDesc)"
                + " values(@EmailAdd,@Uni,@Prof,@RI,@RegDate,@MoreDesc)", conn);
                cmd.Parameters.AddWithValue("@EmailAdd", EmailAdd);
                cmd.Parameters.AddWithValue("@Uni", Uni);
                cmd.Parameters.AddWithValue("@Prof", Prof);
                cmd.Parameters.AddWithValue("@RI", RI);
                // RegDate is sent as today's date in the text form yyyy/MM/dd. The ID lookup below
                // builds the same string, which is what lets it find the row just inserted.
                cmd.Parameters.AddWithValue("@RegDate", DateTime.Today.Date.ToString("yyyy/MM/dd"));
                cmd.Parameters.AddWithValue("@MoreDesc", MoreDesc);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                //insert DeadDateTable
                // Matches come in ID order, so the ID kept is that of the newest entry.
                SqlCommand IDGet = new SqlCommand("select ID from [InfoTable] where Email_address=@EmailAdd and University=@Uni"
                    + " and RI=@RI and RegDate=@RegDate order by ID", conn);
                IDGet.Parameters.AddWithValue("@EmailAdd", EmailAdd);
                IDGet.Parameters.AddWithValue("@Uni", Uni);
                IDGet.Parameters.AddWithValue("@RI", RI);
                IDGet.Parameters.AddWithValue("@RegDate", DateTime.Today.Date.ToString("yyyy/MM/dd"));
                SqlDataReader oReader = IDGet.ExecuteReader();
                while (oReader.Read())
                {
                    // Each Read overwrites FileID, so after the loop it holds the highest matching
                    // ID, and it stays null when no row matched. Professor is not part of the
                    // match, so two entries registered on the same day with the same email,
                    // university and RI share the lookup.
                    FileID = oReader[0].ToString();
                }
                IDGet.Dispose();
                oReader.Dispose();

                SqlCommand cmdDDTsave =
                new SqlCommand("insert into [DeadDateTable](ID,DeadDate) values(@FileID,@DeadDate)", conn);
                // The parameters are set even when deadValid is false; in that case the command is
                // never run, no DeadDateTable row exists, and the joined lists show a null
                // DeadDate for the entry.
                cmdDDTsave.Parameters.AddWithValue("@FileID", FileID);
                cmdDDTsave.Parameters.AddWithValue("@DeadDate", deadDate);
                if (deadValid) cmdDDTsave.ExecuteNonQuery();
                cmdDDTsave.Dispose();

                //insert DueDateTable
                SqlCommand cmdSave =
                new SqlCommand("insert into [DueDateTable] (DueDate,ID) values(@SetDate,@FileID)", conn);
                cmdSave.Parameters.AddWithValue("@FileID", FileID);
                cmdSave.Parameters.AddWithValue("@SetDate", SetDate);
                // The due row is written on every successful save, unlike the deadline row, so
                // each new entry starts with exactly one due date.
                cmdSave.ExecuteNonQuery();
                cmdSave.Dispose();

                MessageBox.Show("The Information has successfully saved.", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Appends each DateColumn value stored for the entry in DateTable, in whatever order the
        /// server returns them. The box is not cleared first, so calling this twice on the same box
        /// lists every date twice.
        /// </summary>
        public void sql_addDatecmb(ComboBox cmbDate, string DateColumn, string DateTable, string FileID)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand DateGet = new SqlCommand("Select " + DateColumn + " from " + DateTable + " where ID=@FileID", conn);
                DateGet.Parameters.AddWithValue("@FileID", FileID);
                SqlDataReader oReader = DateGet.ExecuteReader();
                while (oReader.Read())
                {
                    // Each date shows its day and month as two digits, then the month's short name
                    // (in the current culture) in parentheses, then the four-digit year.
                    cmbDate.Items.Add(Convert.ToDateTime(oReader[0]).ToString("dd, MM(MMM), yyyy"));
                }
                oReader.Dispose();
                DateGet.Dispose();
                // The first item is selected only when the box has any items, so an empty box
                // keeps SelectedIndex at -1. The count includes items that were in the box before
                // this call.
                if (!cmbDate.Items.Count.Equals(0)) cmbDate.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Appends the Status text of every StatusTable row in server order, without clearing the
        /// box, so a second call duplicates the list.
        /// </summary>
        public void sql_addStatuscmb(ComboBox cmbStatus)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand StatusGet = new SqlCommand("Select Status from StatusTable", conn);
                SqlDataReader oReader = StatusGet.ExecuteReader();
                while (oReader.Read())
                {
                    cmbStatus.Items.Add(oReader[0].ToString());
                }
                oReader.Dispose();
                StatusGet.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the StatusID of the entry's EmailStatusTable row, or 0 when it has none. If
        /// several rows exist, the last one read wins. On an error the message box appears and
        /// whatever result held at that point is returned, which is 0 unless a row was already
        /// read.
        /// </summary>
        public int sql_checkStatus(string FileID)
        {
            int result = 0;
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand StatusGet = new SqlCommand("Select StatusID from EmailStatusTable where ID=@FileID", conn);
                StatusGet.Parameters.AddWithValue("@FileID", FileID);
                SqlDataReader oReader = StatusGet.ExecuteReader();
                if (oReader.HasRows)
                {
                    while (oReader.Read())
                    {
                        // The value goes through its string form before conversion, so a null
                        // StatusID becomes an empty string, throws FormatException and lands in
                        // the catch.
                        result = Convert.ToInt32(oReader[0].ToString());
                    }
                    
                }
                else result = 0;
                oReader.Dispose();
                StatusGet.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Deletes only the InfoTable row and the entry's text file; this method issues no deletes
        /// against the date or status tables.
        /// </summary>
        public void sql_deleteFile(string FileID)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("delete from InfoTable where ID=@FileID", conn);
                cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                // The relative "Database" folder is resolved against the current working
                // directory. CreateDirectory does nothing if the folder exists, and the file named
                // after the ID, for example "42.txt", is removed only when it is present. If the
                // SQL delete throws, the file is left in place.
                Directory.CreateDirectory("Database");
                if (File.Exists(Path.Combine("Database", FileID + ".txt"))) File.Delete(Path.Combine("Database", FileID + ".txt"));
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Adds one (ID, date) row to the named table. Table and column names become part of the
        /// SQL text, while the values are parameters. No check is made for an identical existing
        /// row, so the same date can be stored twice.
        /// </summary>
        public void sql_InsertEditDate(string DateTable, string DateColumn, string DateText, string FileID)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("insert into " + DateTable + "(ID," + DateColumn + ") values(@FileID,@DateText)", conn);
                    cmd.Parameters.AddWithValue("@FileID", FileID);
                    cmd.Parameters.AddWithValue("@DateText", DateText);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Changes one row of the entry whose date equals PreviousDate to DateText. TOP (1) limits
        /// the change to a single row, so when the same date was stored twice only one copy
        /// changes. When nothing matches, nothing changes and no message appears.
        /// </summary>
        public void sql_UpdateDate(string DateTable, string DateColumn, string DateText, string FileID, string PreviousDate)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("Update top (1) " + DateTable + " set " + DateColumn + "=@DateText where ID=@FileID and " + DateColumn + "=@PreviousDate", conn);
                cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.Parameters.AddWithValue("@DateText", DateText);
                cmd.Parameters.AddWithValue("@PreviousDate", PreviousDate);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// TOP (1) removes only one row even when the entry holds the same date twice, so one copy
        /// of a duplicate remains.
        /// </summary>
        public void sql_deleteDate(string DateTable, string DateColumn, string FileID, string DateText)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("delete top (1) from " + DateTable + " where ID=@FileID and " + DateColumn + "=@DateText", conn);
                cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.Parameters.AddWithValue("@DateText", DateText);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Removes every row of the entry in the named table, unlike sql_deleteDate, which removes
        /// one matching date.
        /// </summary>
        public void sql_deleteDueDate(string DateTable, string FileID)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("delete from " + DateTable + " where ID=@FileID", conn);
                cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// cmbIndex "0" deletes the entry's status row. Any other value is inserted when
        /// sql_checkStatus found no row, or written over the existing one otherwise. For example,
        /// no row and "2" inserts (ID, 2); a later "3" sees 2 and updates the row; a later "0"
        /// deletes it.
        /// </summary>
        public void sql_ChangeStatus(string FileID, string cmbIndex)
        {
            string strSQL = null;
            // This runs before the try block and uses the same connection, which it leaves closed.
            // If it fails, its own error box appears and it returns 0, which routes a non-zero
            // index to the insert.
            int chkStatus = sql_checkStatus(FileID);
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                if (cmbIndex == "0") strSQL = "delete from EmailStatusTable where ID=@FileID";
                else
                {
                    if (chkStatus == 0) strSQL = "Insert Into EmailStatusTable (ID,StatusID) values(@FileID,@StatusID)";
                    else strSQL = "Update EmailStatusTable set StatusID=@StatusID where ID=@FileID";
                }
                SqlCommand cmd =
                    new SqlCommand(strSQL, conn);
                cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.Parameters.AddWithValue("@StatusID", cmbIndex);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                MessageBox.Show("Status has successfully changed.", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Overwrites the five editable columns of the row with that ID; ID and RegDate stay as
        /// they were. The success message appears whenever the statement runs without error,
        /// including when no row has that ID.
        /// </summary>
        public void sql_UpdateData(string Uni, string EmailAdd, string Prof, string RI
            , string MoreDesc, string FileID)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                SqlCommand cmd =
                new SqlCommand("Update [InfoTable] set Email_address=@EmailAdd, University=@Uni, Professor=@Prof, RI=@RI, MoreDesc=@MoreDesc where ID=@FileID", conn);
                    cmd.Parameters.AddWithValue("@Uni", Uni);
                    cmd.Parameters.AddWithValue("@EmailAdd", EmailAdd);
                    cmd.Parameters.AddWithValue("@Prof", Prof);
                    cmd.Parameters.AddWithValue("@RI", RI);
                    cmd.Parameters.AddWithValue("@MoreDesc", MoreDesc);
                    cmd.Parameters.AddWithValue("@FileID", FileID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                MessageBox.Show("The Information has successfully saved.", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the number of the entry's rows in DateTable as a string. There is no catch, so
        /// errors reach the caller after finally closes the connection.
        /// </summary>
        public string sql_countDate(string FileID, string DateTable)
        {
            string result = "0";

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();

                SqlCommand DateGet = new SqlCommand("Select count(*) from " + DateTable + " where ID=@FileID", conn);
                DateGet.Parameters.AddWithValue("@FileID", FileID);
                SqlDataReader oReader = DateGet.ExecuteReader();
                while (oReader.Read())
                {
                    // count(*) always yields one row, so the value read here replaces the default
                    // "0", and an entry with no rows gives "0" from the query itself.
                    result = oReader[0].ToString();
                }
                DateGet.Dispose();
                oReader.Dispose();
                return result;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the whole days from the entry's latest date in DateColumn up to today as a
        /// string, and "-" when the entry has no rows there. A latest date three days ago gives
        /// "3", and a future date gives a negative number. Errors reach the caller.
        /// </summary>
        public string sql_GetDayPassedDate(string FileID, string DateTable, string DateColumn)
        {
            string result = "-";

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();

                SqlCommand DateGet = new SqlCommand("SELECT Max(" + DateColumn + ") FROM " + DateTable + " where ID=@FileID" ,conn);
                DateGet.Parameters.AddWithValue("@FileID", FileID);
                SqlDataReader oReader = DateGet.ExecuteReader();
                while (oReader.Read())
                {
                    // MAX over no rows still returns one row holding NULL, and DBNull's string
                    // form is empty, so result stays "-". Otherwise the value's string form is
                    // parsed with the current culture, and both sides are cut to whole dates
                    // before subtracting.
                    if (!string.IsNullOrWhiteSpace(oReader[0].ToString())) result = (DateTime.Today.Date-DateTime.Parse(oReader[0].ToString()).Date).TotalDays.ToString();
                }
                DateGet.Dispose();
                oReader.Dispose();
                return result;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// An entry drops out of this list as soon as it has any ReceiveDateTable row, whatever its
        /// sent and received dates are.
        /// </summary>
        public void sql_SentnotOneReceived(DataGridView dgv)
        {
            SqlCommand cmd; SqlDataAdapter adapter; DataTable data;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                // Only entries with at least one sent date appear, each once per due and deadline
                // row as in the other lists, however many sent rows it has.
                cmd = new SqlCommand("SELECT i.ID,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,due.DueDate FROM InfoTable i "
                    + "LEFT JOIN DueDateTable due ON i.ID = due.ID "
                    + "LEFT JOIN DeadDateTable d ON i.ID = d.ID "
                    + "where i.ID in(Select ID from SentDateTable) and i.ID not in(Select ID from ReceiveDateTable)", conn);
                // The due join is written before the deadline join here, but the column names
                // match the other lists, so the same grid columns bind.
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                data = new DataTable();
                adapter.Fill(data);

                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = data.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                data.Dispose();
            }
            catch
            {
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns null when no row matches, and also after showing the error box when the query
        /// fails.
        /// </summary>
        public string sql_GetFileID(string Uni, string EmailAdd, string Prof, string RI
            , string MoreDesc, string deadDate, bool deadValid, string SetDate)
        {
            string FileID = null;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                // This repeats the ID lookup from sql_InsertData and only finds the entry on the
                // day it was registered, since RegDate is matched against today; Prof, MoreDesc,
                // deadDate, deadValid and SetDate take no part in the query. Matches come in ID
                // order, so the ID returned is that of the newest entry.
                SqlCommand IDGet = new SqlCommand("select ID from [InfoTable] where Email_address=@EmailAdd and University=@Uni"
                        + " and RI=@RI and RegDate=@RegDate order by ID", conn);
                IDGet.Parameters.AddWithValue("@EmailAdd", EmailAdd);
                IDGet.Parameters.AddWithValue("@Uni", Uni);
                IDGet.Parameters.AddWithValue("@RI", RI);
                IDGet.Parameters.AddWithValue("@RegDate", DateTime.Today.Date.ToString("yyyy/MM/dd"));
                SqlDataReader oReader = IDGet.ExecuteReader();
                while (oReader.Read())
                {
                    FileID = oReader[0].ToString();
                }
                IDGet.Dispose();
                oReader.Dispose();
                // The return sits inside the try block, and the finally block still closes the
                // connection before the value reaches the caller.
                return FileID;
            }
            catch
            {
                MessageBox.Show("The operation encountered a problem.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts a due row dated today for the entry. There is no catch, so a failure reaches the
        /// caller, after finally closes the connection.
        /// </summary>
        public void sql_InsertDuedate(string FileID)
        {
            try
            {
                // Unlike the other methods, this one reuses an already open connection instead of
                // closing and reopening it; the finally block closes it either way.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                SqlCommand cmdSave =
                new SqlCommand("insert into DueDateTable (ID,DueDate) values(@FileID,@DueDate)", conn);
                cmdSave.Parameters.AddWithValue("@FileID", FileID);
                cmdSave.Parameters.AddWithValue("@DueDate", DateTime.Today.Date.ToString("yyyy/MM/dd"));
                cmdSave.ExecuteNonQuery();
                cmdSave.Dispose();
            }

            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Lists each entry whose latest sent date is on or after its latest received date. An
        /// entry with no received date is compared against a fixed early date supplied by isnull,
        /// so it is listed whenever it has a sent date. Example: sent on days 1 and 10 and received
        /// on day 5 gives 10 ≥ 5, so the entry is listed with MaxSent day 10; a receipt on day 10
        /// keeps it, because the test is ≥, while day 11 removes it.
        /// </summary>
        public void sql_SentnotReceivedLately (DataGridView dgv)
        {
            SqlCommand cmd; SqlDataAdapter adapter; DataTable data;

            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                // Grouping by the entry's columns folds the repeated rows produced by several sent
                // and received rows into one row per deadline and due pairing, with MaxSent
                // holding the latest sent date, newest first. With auto-generation off, MaxSent
                // shows only if the grid defines a column bound to it.
                cmd = new SqlCommand("SELECT s.ID,MAX(s.SentDate) as MaxSent,i.University,i.Email_address,i.Professor,i.RI,i.RegDate,d.DeadDate,i.MoreDesc,due.DueDate "
                    + "FROM SentDateTable s LEFT JOIN InfoTable i ON s.ID = i.ID LEFT JOIN DeadDateTable d ON s.ID = d.ID LEFT JOIN DueDateTable due ON s.ID = due.ID "
                    + "LEFT JOIN ReceiveDateTable r ON s.ID = r.ID where (select MAX(SentDate) from SentDateTable where ID=s.ID)>=(select isnull("
                    + "MAX(ReceiveDate),'1901/01/01') from ReceiveDateTable where ID=s.ID) group by s.ID,i.University,i.Email_address,i.Professor,i.RI,"
                    + "i.RegDate,d.DeadDate,i.MoreDesc,due.DueDate order by MaxSent desc"
                    , conn);
                cmd.ExecuteNonQuery();

                adapter = new SqlDataAdapter(cmd);
                data = new DataTable();
                adapter.Fill(data);

                if (dgv.AutoGenerateColumns == true) { dgv.AutoGenerateColumns = false; }
                dgv.DataSource = data.AsDataView();

                cmd.Dispose();
                adapter.Dispose();
                data.Dispose();
            }
            catch
            {
                MessageBox.Show("There is a problem in searching the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
