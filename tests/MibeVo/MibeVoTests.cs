/*
 * Drives MibeVo's main form and its import form through controls found by name, against the shared
 * IXVARIO.GDB, while DialogDriver answers the file dialogs and message boxes each action opens.
 * The constructor snapshots the programprocess and programline tables with Rows and reseeds them
 * with Seed; Dispose closes every open form and writes the snapshots back with Replace. Connect,
 * Command, Run, Scalar and Count wrap the Firebird calls, always with positional @p0, @p1, …
 * parameters. Assertions read the database directly or load the XML files that export writes.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using MibeVo;
using Xunit;

namespace MibeVoTests
{
    /// <summary>
    /// MibeVo's three tabs driven as a user does (ticks, tab changes, buttons), its dialogs answered
    /// by DialogDriver, against IXVARIO.GDB where Connection finds it (beside the test assembly).
    /// Each test gets programs 1..99 with steps 1..25 (as the import form needs them) and
    /// puts back the PROGRAMPROCESS and PROGRAMLINE rows it found. Needs DISPLAY (Xvfb).
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class MibeVoTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temp folder for exported XML and script files, removed
        /// recursively in Dispose.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mibevo-" + Guid.NewGuid().ToString("N"));
        private readonly ArrayList savedPrograms;
        private readonly ArrayList savedLines;

        /// <summary>
        /// Rows must run before Seed, since Seed empties both tables; these snapshots are what
        /// Dispose restores.
        /// </summary>
        public MibeVoTests()
        {
            savedPrograms = Rows("programprocess");
            savedLines = Rows("programline");
            Seed();
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Restores programprocess before programline, the reverse of Seed's delete order, which
        /// empties programline first.
        /// </summary>
        public void Dispose()
        {
            foreach (Form form in new ArrayList(Application.OpenForms))
                form.Dispose();
            Replace("programprocess", savedPrograms);
            Replace("programline", savedLines);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExportWritesTheTickedProgramsWithTheirSteps()
        {
            // Check ticks list items 1 and 4 (program number minus one). Per Seed, step 3 of
            // program 5 has id 5*100+3 = 503 and smallint1 5*1000+3 = 5003.
            XmlNodeList programs = Xml(Export(2, 5)).DocumentElement.ChildNodes;
            Assert.Equal(2, programs.Count);
            Assert.Equal("2", programs[0].Attributes["ProgramProcessNumber"].Value);
            Assert.Equal("Program 5", programs[1].Attributes["Name"].Value);
            Assert.Equal(25, programs[1].ChildNodes.Count);
            XmlNode step3 = programs[1].SelectSingleNode("*[@StepNumber='3']");
            Assert.Equal("503", step3.Attributes["Id"].Value);
            Assert.Equal("5003", step3.Attributes["smallInt1"].Value);
        }

        [Fact]
        public void ExportWithNothingTickedSavesAnEmptyRootAndACancelledSaveWritesNothing()
        {
            // With no programs ticked, export still writes a file with an empty root element.
            Assert.Empty(Xml(Export()).DocumentElement.ChildNodes);

            Form1 form = Open();
            Check(form, 3);
            // The null answer cancels the save dialog; no message box may follow, and no file with
            // the default name may appear in the base directory.
            using (DialogDriver dialogs = new DialogDriver((string)null))
            {
                Find<Button>(form, "btnExport").PerformClick();
                Assert.Empty(dialogs.Messages);
            }
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObdeNix Programprocess.xml")));
        }

        [Fact]
        public void ImportOverwritesTheChosenProgramKeepingItsRowIds()
        {
            // Program 2 is exported and then imported over program 7.
            ProgramProcessImportForm importForm = ImportForm(Open(), Export(2));
            Find<NumericUpDown>(importForm, "nudProgramNo").Value = 7;

            // "OK" answers the overwrite confirmation, which has two buttons; the following
            // "Import succeeded!" box has one button and is confirmed without using an answer.
            using (DialogDriver dialogs = new DialogDriver("OK"))
            {
                Find<Button>(importForm, "btnImportProgramProcess").PerformClick();
                Assert.Equal(new[] { "Warning: Are you sure you want to overwrite program no. 7", "Import succeeded!" }, dialogs.Messages);
            }
            // Name and start time (2*1000) come from program 2, and program 2 itself is left as it
            // was.
            Assert.Equal("Program 2", Scalar("SELECT name FROM programprocess WHERE programprocessnumber = @p0", 7));
            Assert.Equal(2000.0, Convert.ToDouble(Scalar("SELECT starttime FROM programprocess WHERE programprocessnumber = @p0", 7)));
            // Row 703 (7*100+3) keeps its id but takes program 2's smallint1, 2003, while its
            // foreign key stays 7.
            Assert.Equal(2003, Scalar("SELECT smallint1 FROM programline WHERE id = @p0", 703));
            Assert.Equal((short)7, Scalar("SELECT fk_programprocess_number FROM programline WHERE id = @p0", 703));
            Assert.Equal(25, Count("SELECT COUNT(*) FROM programline WHERE fk_programprocess_number = @p0", 7));
            Assert.Equal("Program 2", Scalar("SELECT name FROM programprocess WHERE programprocessnumber = @p0", 2));
        }

        [Fact]
        public void CancelledOverwriteLeavesTheProgram()
        {
            ProgramProcessImportForm importForm = ImportForm(Open(), Export(2));
            Find<NumericUpDown>(importForm, "nudProgramNo").Value = 7;

            // "Cancel" on the confirmation means only that one box appears. Program 7 keeps its
            // seeded name and the import form stays open.
            using (DialogDriver dialogs = new DialogDriver("Cancel"))
            {
                Find<Button>(importForm, "btnImportProgramProcess").PerformClick();
                Assert.Single(dialogs.Messages);
            }
            Assert.Equal("Program 7", Scalar("SELECT name FROM programprocess WHERE programprocessnumber = @p0", 7));
            Assert.True(importForm.Visible);
        }

        [Fact]
        public void CancelledOpenDialogLeavesNoProgramToImport()
        {
            Form1 form = Open();
            TabControl tabs = Find<TabControl>(form, "tcMaster");
            // Without braces, the driver only covers the tab change, which is what opens the file
            // dialog; the null answer cancels it, so the tree stays empty.
            using (DialogDriver dialogs = new DialogDriver((string)null))
                tabs.SelectedTab = Find<TabPage>(form, "tpImport");
            Assert.Empty(Find<TreeView>(form, "tvProgramProcess").Nodes);

            // With no answers queued, the one-button warning that Import shows with no program
            // selected is still confirmed and its text recorded.
            using (DialogDriver dialogs = new DialogDriver())
            {
                Find<Button>(form, "btnImport").PerformClick();
                Assert.Equal(new[] { "Please select a Programprocess" }, dialogs.Messages);
            }
        }

        [Fact]
        public void ScriptStatementsAreCommittedTogether()
        {
            // The empty middle line checks that a blank line in the script is not run as a
            // statement.
            string script = Script(
                "UPDATE programprocess SET name = 'Wash' WHERE programprocessnumber = 3",
                "",
                "DELETE FROM programline WHERE fk_programprocess_number = 4");
            Form1 form = Open();
            TextBox fileName = RunScript(form, script, "Database update done!");

            // After a successful run, the file name box is cleared.
            Assert.Equal("", fileName.Text);
            Assert.Equal("Wash", Scalar("SELECT name FROM programprocess WHERE programprocessnumber = @p0", 3));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM programline WHERE fk_programprocess_number = @p0", 4));
        }

        [Fact]
        public void ScriptWithABadStatementIsRolledBack()
        {
            // The second statement names a table that does not exist; the error shown mentions it
            // in upper case, as Firebird reports it.
            string script = Script(
                "UPDATE programprocess SET name = 'Wash' WHERE programprocessnumber = 3",
                "UPDATE nosuchtable SET name = 'x'");
            Form1 form = Open();
            TextBox fileName = RunScript(form, script, "NOSUCHTABLE");

            // On failure, the file name stays in the box and the first update is rolled back.
            Assert.Equal(script, fileName.Text);
            Assert.Equal("Program 3", Scalar("SELECT name FROM programprocess WHERE programprocessnumber = @p0", 3));
        }

        [Fact]
        public void CancelledScriptDialogRunsNothing()
        {
            Form1 form = Open();
            Find<TabControl>(form, "tcMaster").SelectedTab = Find<TabPage>(form, "tabPage1");
            // The null answer cancels the script file dialog, so Run has no file and must show no
            // message and change nothing; the 99 seeded programs remain.
            using (DialogDriver dialogs = new DialogDriver((string)null))
            {
                Find<Button>(form, "btnSelectScriptFile").PerformClick();
                Find<Button>(form, "btnRun").PerformClick();
                Assert.Empty(dialogs.Messages);
            }
            Assert.Equal("", Find<TextBox>(form, "txtScriptFileName").Text);
            Assert.Equal(99, Count("SELECT COUNT(*) FROM programprocess"));
        }

        [Fact]
        public void ListsTheProgramsTheDatabaseHoldsWhenSomeAreMissing()
        {
            using (FbConnection connection = Connect())
            {
                // Lines go before their processes. Programs 1..50 remain, so the list has 50
                // items, and item 49 is program 50 in the "number :   name" format.
                Run(Command(connection, null, "DELETE FROM programline WHERE fk_programprocess_number > 50", 0));
                Run(Command(connection, null, "DELETE FROM programprocess WHERE programprocessnumber > 50", 0));
            }
            CheckedListBox list = Find<CheckedListBox>(Open(), "clbProgramProcess");
            Assert.Equal(50, list.Items.Count);
            Assert.Equal("50 :   Program 50", list.Items[49]);
        }

        // The script tab: the file chosen in the dialog, then Run; expected is part of the one
        // message shown.
        private static TextBox RunScript(Form1 form, string script, string expected)
        {
            // Two dialogs are handled here: the file dialog takes the script path, and the single
            // message box must contain expected.
            Find<TabControl>(form, "tcMaster").SelectedTab = Find<TabPage>(form, "tabPage1");
            using (DialogDriver dialogs = new DialogDriver(script))
            {
                Find<Button>(form, "btnSelectScriptFile").PerformClick();
                Find<Button>(form, "btnRun").PerformClick();
                Assert.Single(dialogs.Messages);
                Assert.Contains(expected, dialogs.Messages[0]);
            }
            return Find<TextBox>(form, "txtScriptFileName");
        }

        // The import tab: the file chosen in the dialog, the first program of the tree selected,
        // then Import, which opens the import form.
        private static ProgramProcessImportForm ImportForm(Form1 form, string file)
        {
            // The file dialog opens when the tab is selected, so the driver must be running during
            // that assignment; disposing it right after stops its timer.
            using (DialogDriver dialogs = new DialogDriver(file))
                Find<TabControl>(form, "tcMaster").SelectedTab = Find<TabPage>(form, "tpImport");
            TreeView tree = Find<TreeView>(form, "tvProgramProcess");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Find<Button>(form, "btnImport").PerformClick();
            // PerformClick returns while the import form is still open, so the form is looked up
            // among the open forms; without one, an exception is thrown.
            foreach (Form open in Application.OpenForms)
                if (open is ProgramProcessImportForm)
                    return (ProgramProcessImportForm)open;
            throw new InvalidOperationException("no import form");
        }

        private string Export(params int[] programs)
        {
            Form1 form = Open();
            Check(form, programs);
            // The file name holds the count of programs; for example, Export(2, 5) writes
            // export2.xml in the test's temp folder.
            string file = Path.Combine(dir, "export" + programs.Length + ".xml");
            using (DialogDriver dialogs = new DialogDriver(file))
            {
                Find<Button>(form, "btnExport").PerformClick();
                // Exactly one message, "Export done!", must appear. The form is then disposed so
                // that later steps work on a fresh one.
                Assert.Equal(new[] { "Export done!" }, dialogs.Messages);
            }
            form.Dispose();
            return file;
        }

        /// <summary>
        /// Item n-1 holds program n only while programs 1..n are all present, as Seed leaves them.
        /// </summary>
        private static void Check(Form1 form, params int[] programs)
        {
            CheckedListBox list = Find<CheckedListBox>(form, "clbProgramProcess");
            foreach (int program in programs)
                list.SetItemChecked(program - 1, true);
        }

        private static Form1 Open()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Searches nested controls too; a name that matches nothing makes the [0] index throw.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static XmlDocument Xml(string file)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            return xml;
        }

        /// <summary>
        /// Each argument becomes one line of script.txt; the returned path is what the driver types
        /// into the file dialog.
        /// </summary>
        private string Script(params string[] lines)
        {
            string file = Path.Combine(dir, "script.txt");
            File.WriteAllLines(file, lines);
            return file;
        }

        // Programs 1..99 named "Program n" with start time n*1000; step s of program p has id
        // p*100+s and smallint1 p*1000+s.
        private static void Seed()
        {
            // programline is emptied before programprocess, and both are filled inside one
            // transaction, committed once after all 99 programs.
            Replace("programline", null);
            Replace("programprocess", null);
            using (FbConnection connection = Connect())
            using (FbTransaction transaction = connection.BeginTransaction())
            {
                FbCommand program = Command(connection, transaction,
                    "INSERT INTO programprocess (programprocessnumber, name, starttime, duration, actualstarttime) VALUES (@p0, @p1, @p2, @p3, @p4)", 5);
                FbCommand line = Command(connection, transaction,
                    "INSERT INTO programline (id, programlinetype, stepnumber, fk_programprocess_number, isactive, smallint1, decimal1, doubleprecision) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", 8);
                for (int p = 1; p <= 99; p++)
                {
                    // Start time p*1000, duration p*10 and actual start time 0; program 2, for
                    // example, gets start time 2000.
                    Run(program, p, "Program " + p, p * 1000.0, p * 10, 0.0);
                    for (int s = 1; s <= 25; s++)
                        Run(line, p * 100 + s, (short)(s % 5), (short)s, (short)p, (short)1, p * 1000 + s, p + s / 1000m, (double)s);
                }
                transaction.Commit();
            }
        }

        // Empties the table, then inserts the rows Rows read from it, if any.
        private static void Replace(string table, ArrayList rows)
        {
            using (FbConnection connection = Connect())
            using (FbTransaction transaction = connection.BeginTransaction())
            {
                // The table is emptied even when rows is null, which is how Seed clears it.
                Run(Command(connection, transaction, "DELETE FROM " + table, 0));
                if (rows != null)
                {
                    // Row 0 is always the column list that Rows writes first. Parameters
                    // @p0..@pn-1 follow the same order, so each value array lines up with the
                    // columns.
                    string[] columns = (string[])rows[0];
                    string[] parameters = new string[columns.Length];
                    for (int i = 0; i < parameters.Length; i++)
                        parameters[i] = "@p" + i;
                    FbCommand insert = Command(connection, transaction,
                        "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", parameters) + ")", columns.Length);
                    // Starts at 1 to skip the header; a table that was empty restores to empty.
                    for (int r = 1; r < rows.Count; r++)
                        Run(insert, (object[])rows[r]);
                }
                transaction.Commit();
            }
        }

        // The column names, then each row's values.
        private static ArrayList Rows(string table)
        {
            ArrayList rows = new ArrayList();
            using (FbConnection connection = Connect())
            using (FbCommand select = new FbCommand("SELECT * FROM " + table, connection))
            using (FbDataReader reader = select.ExecuteReader())
            {
                // The header is added even when the table has no rows, so Replace can always read
                // rows[0].
                string[] columns = new string[reader.FieldCount];
                for (int i = 0; i < columns.Length; i++)
                    columns[i] = reader.GetName(i);
                rows.Add(columns);
                while (reader.Read())
                {
                    object[] values = new object[columns.Length];
                    reader.GetValues(values);
                    rows.Add(values);
                }
            }
            return rows;
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (FbConnection connection = Connect())
            using (FbCommand command = Command(connection, null, sql, values.Length))
            {
                // Values fill the parameters by position, so the SQL must name @p0, @p1, … in the
                // order they are passed. The result is the first column of the first row.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters[i].Value = values[i];
                return command.ExecuteScalar();
            }
        }

        private static int Count(string sql, params object[] values)
        {
            // COUNT(*) comes back as a provider numeric type, so it is converted to int for
            // comparison.
            return Convert.ToInt32(Scalar(sql, values));
        }

        private static FbConnection Connect()
        {
            // The connection is returned open; every caller disposes it with using.
            FbConnection connection = new FbConnection(Connection.Instance.getURLToDB());
            connection.Open();
            return connection;
        }

        private static FbCommand Command(FbConnection connection, FbTransaction transaction, string sql, int parameters)
        {
            // A null transaction, as Scalar and the deletes in the listing test pass, runs the
            // command without an explicit transaction.
            FbCommand command = new FbCommand(sql, connection, transaction);
            for (int i = 0; i < parameters; i++)
                command.Parameters.Add(new FbParameter("@p" + i, null));
            return command;
        }

        private static void Run(FbCommand command, params object[] values)
        {
            // Only the first values.Length parameters are set; with no values, as for the DELETE
            // commands, the command runs unchanged.
            for (int i = 0; i < values.Length; i++)
                command.Parameters[i].Value = values[i];
            command.ExecuteNonQuery();
        }
    }
}
