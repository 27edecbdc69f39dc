/*
 * Runs integration tests of SQL_Class and MainForm against a database server process that the
 * StandIn fixture starts once for the whole test class on an empty temporary database file.
 * Because that database is shared, entries from earlier tests stay in it, so each test registers
 * entries under its own university names and dates and asserts either exact lists that only its
 * own rows can match or plain containment. Each test instance gets its own SQL_Class, grid and a
 * timer that closes modal boxes and records their captions, which Shown drains. Register, AddDate
 * and Listed wrap creating an entry, adding a dated row and reading the IDs bound to the grid.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EmailControl.Tests
{
    // Starts the SQL Server stand-in on a new database file before the tests, and stops it after them.
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Both the server's port and the direct SqlConnection in the null-ID test come from this
        /// string, so its DataSource must have the form host,port.
        /// </summary>
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["EmailControl.Properties.Settings.ApplyEmailConnectionString"].ConnectionString;
        /// <summary>
        /// A new GUID folder per fixture means every run starts from an empty database file;
        /// Dispose deletes the folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly Process server;

        public StandIn()
        {
            // Goes four directory levels up from the test output folder; the stubs and src paths
            // passed to the server are resolved from there.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            int port = int.Parse(new SqlConnectionStringBuilder(ConnectionString).DataSource.Split(',')[1]);
            Directory.CreateDirectory(folder);
            // The server gets the port, a database file inside the temp folder and the schema
            // script. UseShellExecute is false so that dotnet runs as a child process that Dispose
            // can kill.
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{root}/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll\" {port} \"{folder}/ApplyEmail.db\" \"{root}/src/ApplyEmail.sql\"") { UseShellExecute = false });
            // Polls until the port accepts a TCP connection. The filter swallows 100 failed
            // attempts 100 ms apart, about ten seconds, and the 101st failure propagates and fails
            // the fixture.
            for (int tries = 0; ; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) when (tries < 100) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            // WaitForExit makes the recursive delete run only after the process has exited and the
            // operating system has released its hold on the database file.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    public sealed class EmailControlTests : IClassFixture<StandIn>, IDisposable
    {
        /// <summary>
        /// These are the tables keyed by entry ID that the delete test clears and then counts one
        /// by one.
        /// </summary>
        static readonly string[] EntryTables = { "SentDateTable", "ReceiveDateTable", "DueDateTable", "DeadDateTable", "EmailStatusTable" };
        readonly SQL_Class sql = new SQL_Class();
        readonly DataGridView grid = new DataGridView();
        // SQL_Class's message boxes are modal: this timer, on the test's thread, closes each one and keeps its caption.
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 20 };
        /// <summary>
        /// Captions build up in the order the boxes appeared, across ticks, until Shown empties the
        /// list.
        /// </summary>
        readonly List<string> captions = new List<string>();

        public EmailControlTests()
        {
            // A Windows Forms timer ticks through the message loop that a modal box runs, so this
            // handler fires while a SQL_Class call is still blocked on its box. ToList takes a
            // snapshot first because closing forms changes Application.OpenForms.
            closer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test owns its own timer and caption
        /// list and disposes them here.
        /// </summary>
        public void Dispose() => closer.Dispose();

        // The captions of the message boxes shown since the last call.
        string[] Shown()
        {
            // The list is copied and then cleared, so each call returns only boxes shown since the
            // previous call. An empty array means no box appeared.
            string[] shown = captions.ToArray();
            captions.Clear();
            return shown;
        }

        /// <summary>
        /// The university name also forms the email address. The ID is then looked up with exactly
        /// the same field values, so the deadline flag must match the one used for the insert.
        /// </summary>
        string Register(string university, bool deadValid = true)
        {
            sql.sql_InsertData(university, university + "@uni.edu", "Prof", "RI", "More", "2027/01/15", deadValid, "2026/12/20");
            Assert.Equal(new[] { "Done" }, Shown());
            return sql.sql_GetFileID(university, university + "@uni.edu", "Prof", "RI", "More", "2027/01/15", deadValid, "2026/12/20");
        }

        /// <summary>
        /// The id passes straight through, and the null-ID test uses this to reach the error path.
        /// </summary>
        void AddDate(string table, string column, string day, string id) => sql.sql_InsertEditDate(table, column, day, id);

        /// <summary>
        /// Reads the ID column of the DataView that the search methods bind to the grid. The cast
        /// throws if a search left some other data source.
        /// </summary>
        List<string> Listed() => ((DataView)grid.DataSource).Cast<DataRowView>().Select(row => row["ID"].ToString()).ToList();

        [Fact]
        public void SearchListsEntriesWhoseFieldContainsTheText()
        {
            string id = Register("Search University");
            Register("Other University");
            // This is a substring match: "Search Univ" matches "Search University" but not "Other
            // University".
            sql.data_search(grid, "Search Univ", "University");
            Assert.Equal(new[] { id }, Listed());
        }

        [Fact]
        public void OnDateListsEntriesWithADateOfTheKindOnTheDay()
        {
            string sent = Register("OnDate Sent"), other = Register("OnDate Other");
            AddDate("SentDateTable", "SentDate", "2026/03/07", sent);
            AddDate("SentDateTable", "SentDate", "2026/03/08", other);
            // An exact list works because no other test uses 2026/03/07. The entry dated the 8th
            // shows that the day must match exactly.
            sql.DueDate_search(grid, "2026/03/07", "SentDateTable", "SentDate");
            Assert.Equal(new[] { sent }, Listed());
        }

        [Fact]
        public void NoStatusListsEntriesWithoutAStatusRow()
        {
            string without = Register("NoStatus Without"), with = Register("NoStatus With");
            sql.sql_ChangeStatus(with, "2");
            // Entries without a status from other tests persist, so this test checks containment
            // instead of the full list.
            sql.DueDate_search_notSetStatus(grid, "EmailStatusTable");
            Assert.Contains(without, Listed());
            Assert.DoesNotContain(with, Listed());
        }

        [Fact]
        public void WithDatesListsEntriesHavingADateOfTheKind()
        {
            string received = Register("WithDates Received"), none = Register("WithDates None");
            AddDate("ReceiveDateTable", "ReceiveDate", "2026/04/01", received);
            sql.AllDueDate_search(grid, "ReceiveDateTable");
            Assert.Contains(received, Listed());
            Assert.DoesNotContain(none, Listed());
        }

        [Fact]
        public void NoReplyListsAnEntrySentTwiceAndNeverAnsweredOnce()
        {
            string twice = Register("NoReply Twice"), answered = Register("NoReply Answered");
            AddDate("SentDateTable", "SentDate", "2026/05/01", twice);
            AddDate("SentDateTable", "SentDate", "2026/05/02", twice);
            AddDate("SentDateTable", "SentDate", "2026/05/01", answered);
            AddDate("ReceiveDateTable", "ReceiveDate", "2026/05/03", answered);
            sql.sql_SentnotOneReceived(grid);
            // Assert.Single with a value requires exactly one occurrence, so two sent rows must
            // list the entry once. The answered entry has a reply and is left out.
            Assert.Single(Listed(), twice);
            Assert.DoesNotContain(answered, Listed());
        }

        [Fact]
        public void AwaitingReplyListsEntriesSentSinceTheirLastReplyLatestFirst()
        {
            string early = Register("Awaiting Early"), late = Register("Awaiting Late"), answered = Register("Awaiting Answered");
            AddDate("SentDateTable", "SentDate", "2026/06/05", early);
            AddDate("ReceiveDateTable", "ReceiveDate", "2026/06/02", early);
            AddDate("SentDateTable", "SentDate", "2026/06/09", late);
            AddDate("SentDateTable", "SentDate", "2026/06/01", answered);
            AddDate("ReceiveDateTable", "ReceiveDate", "2026/06/03", answered);
            sql.sql_SentnotReceivedLately(grid);
            List<string> listed = Listed();
            // Early was sent on 06/05 after its 06/02 reply, late was sent with no reply, and
            // answered got its reply after sending. InRange puts late before early, and a missing
            // late (index -1) fails.
            Assert.InRange(listed.IndexOf(late), 0, listed.IndexOf(early) - 1);
            Assert.DoesNotContain(answered, listed);
        }

        [Fact]
        public void RegisterWritesTheDueDateAndTheDeadlineOnlyWhenTicked()
        {
            string ticked = Register("Register Ticked"), unticked = Register("Register Unticked", false);
            Assert.Equal("1", sql.sql_countDate(ticked, "DeadDateTable"));
            Assert.Equal("0", sql.sql_countDate(unticked, "DeadDateTable"));
            Assert.Equal("1", sql.sql_countDate(unticked, "DueDateTable"));
        }

        [Fact]
        public void SaveChangesTheEntry()
        {
            string id = Register("Save Before");
            // The update takes no dates, and the entry ID comes last.
            sql.sql_UpdateData("Save After", "after@uni.edu", "Prof", "RI", "More", id);
            Assert.Equal(new[] { "Done" }, Shown());
            sql.data_search(grid, "after@uni.edu", "Email_address");
            Assert.Equal(new[] { id }, Listed());
            Assert.Equal("Save After", ((DataView)grid.DataSource)[0]["University"]);
        }

        [Fact]
        public void DeleteRemovesTheEntryItsNotesFileAndItsRows()
        {
            string id = Register("Delete Me");
            AddDate("SentDateTable", "SentDate", "2026/07/01", id);
            sql.sql_ChangeStatus(id, "1");
            // The notes file sits under a Database folder relative to the current directory, where
            // sql_deleteFile is expected to look.
            Directory.CreateDirectory("Database");
            File.WriteAllText(Path.Combine("Database", id + ".txt"), "notes");
            // Clears the captions from the earlier calls so the next check sees only boxes raised
            // by the deletes.
            Shown();
            sql.sql_deleteFile(id);
            foreach (string table in EntryTables) sql.sql_deleteDueDate(table, id);
            Assert.Empty(Shown());
            Assert.False(File.Exists(Path.Combine("Database", id + ".txt")));
            sql.data_search(grid, "Delete Me", "University");
            Assert.Empty(Listed());
            foreach (string table in EntryTables) Assert.Equal("0", sql.sql_countDate(id, table));
        }

        [Fact]
        public void StatusIsListedSetChangedAndCleared()
        {
            var list = new ComboBox();
            sql.sql_addStatuscmb(list);
            // A status code is the item's index: "3" reads back as 3 (Accepted), and "0" is "No
            // status".
            Assert.Equal(new[] { "No status", "Waiting", "Replied", "Accepted", "Rejected" }, list.Items.Cast<string>());
            string id = Register("Status Entry");
            sql.sql_ChangeStatus(id, "3");
            Assert.Equal(3, sql.sql_checkStatus(id));
            sql.sql_ChangeStatus(id, "1");
            Assert.Equal(1, sql.sql_checkStatus(id));
            Assert.Equal("1", sql.sql_countDate(id, "EmailStatusTable"));
            // Code 0 removes the status row instead of storing a zero.
            sql.sql_ChangeStatus(id, "0");
            Assert.Equal("0", sql.sql_countDate(id, "EmailStatusTable"));
            // One Done box comes from each of the three status changes. Register already drained
            // its own box.
            Assert.Equal(new[] { "Done", "Done", "Done" }, Shown());
        }

        [Fact]
        public void DatesAreListedAddedChangedDeletedAndCleared()
        {
            string id = Register("Dates Entry");
            var dates = new ComboBox();
            List<string> List(string table, string column)
            {
                dates.Items.Clear();
                sql.sql_addDatecmb(dates, column, table, id);
                // Items look like "01, 08(Aug), 2026" and are parsed back to "2026/08/01", with
                // the month name read in the current culture. Sorting makes the check independent
                // of query order.
                return dates.Items.Cast<string>().Select(day => DateTime.ParseExact(day, "dd, MM(MMM), yyyy", null).ToString("yyyy/MM/dd")).OrderBy(day => day).ToList();
            }
            foreach (string day in new[] { "2026/08/01", "2026/08/01", "2026/08/05" }) AddDate("SentDateTable", "SentDate", day, id);
            Assert.Equal(new[] { "2026/08/01", "2026/08/01", "2026/08/05" }, List("SentDateTable", "SentDate"));
            // Changing or deleting a date that is stored twice touches one copy.
            sql.sql_UpdateDate("SentDateTable", "SentDate", "2026/08/03", id, "2026/08/01");
            Assert.Equal(new[] { "2026/08/01", "2026/08/03", "2026/08/05" }, List("SentDateTable", "SentDate"));
            AddDate("SentDateTable", "SentDate", "2026/08/03", id);
            sql.sql_deleteDate("SentDateTable", "SentDate", id, "2026/08/03");
            Assert.Equal(new[] { "2026/08/01", "2026/08/03", "2026/08/05" }, List("SentDateTable", "SentDate"));
            sql.sql_deleteDueDate("SentDateTable", id);
            Assert.Empty(List("SentDateTable", "SentDate"));
            sql.sql_InsertDuedate(id);
            // After the sent dates are cleared, sql_InsertDuedate adds today's date next to the
            // 2026/12/20 due date that Register wrote.
            Assert.Equal(new[] { "2026/12/20", DateTime.Today.ToString("yyyy/MM/dd") }.OrderBy(day => day), List("DueDateTable", "DueDate"));
            Assert.Empty(Shown());
        }

        [Fact]
        public void CountAndDaysSinceTheLatestDate()
        {
            string id = Register("Count Entry");
            Assert.Equal("0", sql.sql_countDate(id, "ReceiveDateTable"));
            // With no dates, the count is "0" and the days-passed value is "-".
            Assert.Equal("-", sql.sql_GetDayPassedDate(id, "ReceiveDateTable", "ReceiveDate"));
            AddDate("ReceiveDateTable", "ReceiveDate", DateTime.Today.AddDays(-30).ToString("yyyy/MM/dd"), id);
            AddDate("ReceiveDateTable", "ReceiveDate", DateTime.Today.AddDays(-10).ToString("yyyy/MM/dd"), id);
            Assert.Equal("2", sql.sql_countDate(id, "ReceiveDateTable"));
            // The latest of the two dates is 10 days ago, so the result is "10" and not "30".
            Assert.Equal("10", sql.sql_GetDayPassedDate(id, "ReceiveDateTable", "ReceiveDate"));
        }

        [Fact]
        public void DateActionWithoutAnEntryShowsTheErrorAndLeavesNoRow()
        {
            // A null ID must raise an "Error" box, and no row with a null ID may be stored. The
            // database is queried directly to check this.
            AddDate("SentDateTable", "SentDate", "2026/09/09", null);
            Assert.Equal(new[] { "Error" }, Shown());
            using (var conn = new SqlConnection(StandIn.ConnectionString))
            using (var count = new SqlCommand("select count(*) from SentDateTable where ID is null", conn))
            {
                conn.Open();
                Assert.Equal("0", count.ExecuteScalar().ToString());
            }
        }

        [Fact]
        public void MainWindowFillsTheStatusListAndSearchesIntoTheGrid()
        {
            using (var window = new MainForm())
            {
                window.Show();
                // Searches nested controls by name. Single fails if a name is missing or appears
                // twice.
                T Find<T>(string name) where T : Control => (T)window.Controls.Find(name, true).Single();
                Assert.Equal(5, Find<ComboBox>("cmbStatus").Items.Count);
                Find<TextBox>("txtUniversity").Text = "Window University";
                // Add registers an entry with only the university field filled in, and the label
                // then shows a date count of zero.
                Find<Button>("btnAdd").PerformClick();
                Assert.Equal("Dates: 0", Find<Label>("lblCount").Text);
                Find<TextBox>("txtUniversity").Text = "";
                Find<TextBox>("txtSearch").Text = "Window Univ";
                Find<Button>("btnSearch").PerformClick();
                Assert.Equal(new[] { "Window University" }, Find<DataGridView>("dgvEntries").Rows.Cast<DataGridViewRow>().Select(row => row.Cells["colUniversity"].Value));
                // The field was cleared before the search, so this shows that the search result
                // refills it.
                Assert.Equal("Window University", Find<TextBox>("txtUniversity").Text);
                // Only the Add click raises a box. The search raises none.
                Assert.Equal(new[] { "Done" }, Shown());
            }
        }
    }
}
