/*
 * Shows an incoming program process next to the stored program it would replace, and after the
 * user confirms, writes the incoming values over that stored program's database rows. The
 * constructor keeps the incoming program, builds the controls and calls init. init fills the left
 * tree and loads the stored program for the spinner's number. Each spinner change reloads the
 * right tree through LoadProgramProcess, which reads the header row and its line rows inside one
 * Firebird transaction on the shared Connection.Instance connection. The Import button reloads the
 * target, builds one UPDATE for the header and one per step 1 to 25 in OverwriteProgramProcess,
 * and hands them to updateTransaction_Command, whose bool result decides which message is shown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace MibeVo
{
	public class ProgramProcessImportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TreeView tvImportProgram;
		private System.Windows.Forms.TreeView tvExistingProgram;
		/// <summary>
		/// The program being imported, set once in the constructor and only read afterwards; it is
		/// never loaded from or saved under its own number here.
		/// </summary>
		private ProgramProcess m_importProgramProcess;
		/// <summary>
		/// Target program number, limited to 1..99 by the designer code and starting at 1.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nudProgramNo;
		private System.Windows.Forms.Button btnImportProgramProcess;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The field must be assigned before init runs, and InitializeComponent must run before
		/// init, because init reads both this field and the designer-created trees and spinner.
		/// </summary>
		public ProgramProcessImportForm(ProgramProcess programProcess)
		{
			m_importProgramProcess = programProcess;
			InitializeComponent();
			init();
		}

		/// <summary>
		/// Builds the left tree as one root labelled "number :   name" with one child per step, for
		/// example "3 :  " followed by the line's type for step 3; every step key from 1 to 25 must
		/// be present, since each fetched line is dereferenced straight away.
		/// </summary>
		private void init() 
		{
			TreeNode baseProgram = tvImportProgram.Nodes.Add(m_importProgramProcess.ProgramProcessNumber + " :   " + m_importProgramProcess.Name);
			ProgramLine programLine = null;
			for (int stepNo = 1; stepNo <= 25; stepNo++) 
			{
				programLine = (ProgramLine)m_importProgramProcess.ProgramLineHT[stepNo];
				baseProgram.Nodes.Add(programLine.StepNumber + " :  " + programLine.Type.ToString());
			}
			tvImportProgram.ExpandAll();

			// The first target is loaded directly here rather than through ValueChanged, because
			// the designer code hooks that handler only after it has assigned the starting value.
			int programProcessNo = (int)nudProgramNo.Value;
			loadProgramToBeOverwritten(programProcessNo);
		}

		/// <summary>
		/// Rebuilds the right tree for a target number in the same layout as the left tree; the
		/// target must have a header row and all 25 step lines, otherwise the load or the loop
		/// below fails.
		/// </summary>
		private void loadProgramToBeOverwritten(int programNo) 
		{
			// Clearing first keeps repeated spinner changes from stacking one root per number
			// shown.
			tvExistingProgram.Nodes.Clear();
			ProgramProcess loadedProgramProcess = LoadProgramProcess(programNo);
			TreeNode baseProgram = tvExistingProgram.Nodes.Add(loadedProgramProcess.ProgramProcessNumber + " :   " + loadedProgramProcess.Name);
			ProgramLine programLine = null;
			for (int stepNo = 1; stepNo <= 25; stepNo++) 
			{
				programLine = (ProgramLine)loadedProgramProcess.ProgramLineHT[stepNo];
				baseProgram.Nodes.Add(programLine.StepNumber + " :  " + programLine.Type.ToString());
			}
			tvExistingProgram.ExpandAll();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tvImportProgram = new System.Windows.Forms.TreeView();
			this.tvExistingProgram = new System.Windows.Forms.TreeView();
			this.label2 = new System.Windows.Forms.Label();
			this.btnImportProgramProcess = new System.Windows.Forms.Button();
			this.nudProgramNo = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudProgramNo)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Import Program";
			// 
			// tvImportProgram
			// 
			this.tvImportProgram.ImageIndex = -1;
			this.tvImportProgram.Location = new System.Drawing.Point(8, 40);
			this.tvImportProgram.Name = "tvImportProgram";
			this.tvImportProgram.SelectedImageIndex = -1;
			this.tvImportProgram.Size = new System.Drawing.Size(280, 288);
			this.tvImportProgram.TabIndex = 1;
			// 
			// tvExistingProgram
			// 
			this.tvExistingProgram.ImageIndex = -1;
			this.tvExistingProgram.Location = new System.Drawing.Point(304, 80);
			this.tvExistingProgram.Name = "tvExistingProgram";
			this.tvExistingProgram.SelectedImageIndex = -1;
			this.tvExistingProgram.Size = new System.Drawing.Size(272, 248);
			this.tvExistingProgram.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(304, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Import as program no:";
			// 
			// btnImportProgramProcess
			// 
			this.btnImportProgramProcess.Location = new System.Drawing.Point(504, 336);
			this.btnImportProgramProcess.Name = "btnImportProgramProcess";
			this.btnImportProgramProcess.TabIndex = 4;
			this.btnImportProgramProcess.Text = "Import";
			this.btnImportProgramProcess.Click += new System.EventHandler(this.button1_Click);
			// 
			// nudProgramNo
			// 
			this.nudProgramNo.Location = new System.Drawing.Point(448, 8);
			this.nudProgramNo.Maximum = new System.Decimal(new int[] {
																		 99,
																		 0,
																		 0,
																		 0});
			this.nudProgramNo.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.nudProgramNo.Name = "nudProgramNo";
			this.nudProgramNo.TabIndex = 5;
			this.nudProgramNo.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.nudProgramNo.ValueChanged += new System.EventHandler(this.nudProgramNo_ValueChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(304, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(264, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Program to be overwritten";
			// 
			// ProgramProcessImportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 366);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.nudProgramNo);
			this.Controls.Add(this.btnImportProgramProcess);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tvExistingProgram);
			this.Controls.Add(this.tvImportProgram);
			this.Controls.Add(this.label1);
			this.Name = "ProgramProcessImportForm";
			this.Text = "Import program";
			((System.ComponentModel.ISupportInitialize)(this.nudProgramNo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every spinner step triggers a fresh database read of the new target number.
		/// </summary>
		private void nudProgramNo_ValueChanged(object sender, System.EventArgs e)
		{
			loadProgramToBeOverwritten((int)nudProgramNo.Value);
		}

		/// <summary>
		/// Reads one program process and its lines in a single transaction: first the header row,
		/// then every ProgramLine row whose foreign key equals the number. Returns null when
		/// neither exists; on any exception it resets the shared connection and rethrows.
		/// </summary>
		private ProgramProcess LoadProgramProcess(int programProcessNo) 
		{
			ProgramProcess aProgramProcess = null;

			FbTransaction myTransaction = null;
			FbCommand aCommand = new FbCommand();
			FbCommand aCommand2 = new FbCommand();
			FbConnection myConnection = Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.MyConnection;
			string queryString = "SELECT * FROM ProgramProcess WHERE ProgramProcessNumber = @ProgramProcessNumber";

			try 
			{
				myTransaction = myConnection.BeginTransaction();
				Connection.incrementTransactionCount();
				aCommand = new FbCommand(queryString,myConnection,myTransaction);
				aCommand.Parameters.Add("@ProgramProcessNumber",FbDbType.Integer).Value = programProcessNo;
				FbDataReader aReader = aCommand.ExecuteReader();

				// If more than one header row matched, the last one read wins; if none matched,
				// aProgramProcess stays null.
				while (aReader.Read()) 
				{
					aProgramProcess = new ProgramProcess((int)aReader["ProgramProcessNumber"]);
					aProgramProcess.Name = (string)aReader["Name"];
					// The column holds a tick count as a double, and Convert.ToInt64 rounds it to
					// the nearest whole tick (ties to even, so 2.5 becomes 2) before it becomes a
					// DateTime.
					aProgramProcess.StartTime = new DateTime(Convert.ToInt64((double)aReader["starttime"]));
					aProgramProcess.Duration= (int)aReader["Duration"];
					aProgramProcess.ActualStartTime = new DateTime(Convert.ToInt64((double)aReader["ActualStartTime"]));
				}

				// The header reader is closed before the second query is issued on the same
				// connection and transaction.
				aReader.Close();
				// second step
				string queryString2 = "SELECT * FROM ProgramLine WHERE fk_programprocess_number = @ProgramProcessNumber";
				aCommand2 = new FbCommand(queryString2,myConnection,myTransaction); 
				aCommand2.Parameters.Add("@ProgramProcessNumber",FbDbType.Integer).Value = programProcessNo;
				ProgramLine aProgramLine = null;
				FbDataReader aReader2 = aCommand2.ExecuteReader();
				while (aReader2.Read()) 
				{
					// The unboxing casts to short require these columns to come back as SMALLINT
					// exactly; any other column type throws InvalidCastException before the value
					// is widened to int.
					aProgramLine = new ProgramLine((int)aReader2["id"],
						Convert.ToInt32((short)aReader2["programlinetype"]),
						Convert.ToInt32((short)aReader2["stepnumber"]),
						Convert.ToInt32((short)aReader2["scaleid"]),
						Convert.ToInt32((short)aReader2["digitalagitatorspeed"]),
						Convert.ToInt32((short)aReader2["analogagitatorspeed"]),
						Convert.ToInt32((short)aReader2["fk_programprocess_number"]),
						Convert.ToInt32((short)aReader2["isactive"]));
					// These columns are unboxed as int, so they must be INTEGER columns despite
					// their names, matching the Integer parameters used when they are written
					// back.
					aProgramLine.smallInt1 = (int)aReader2["smallInt1"];
					aProgramLine.smallInt2 = (int)aReader2["smallInt2"];
					aProgramLine.smallInt3 = (int)aReader2["smallInt3"];
					aProgramLine.smallInt4 = (int)aReader2["smallInt4"];
					aProgramLine.smallInt5 = (int)aReader2["smallInt5"];
					aProgramLine.smallInt6 = (int)aReader2["smallInt6"];
					aProgramLine.smallInt7 = (int)aReader2["smallInt7"];
					aProgramLine.smallInt8 = (int)aReader2["smallInt8"];
					aProgramLine.smallInt9 = (int)aReader2["smallInt9"];
					aProgramLine.smallInt10 = (int)aReader2["smallInt10"];
					aProgramLine.smallInt11 = (int)aReader2["smallInt11"];
					aProgramLine.smallInt12 = (int)aReader2["smallInt12"];
					aProgramLine.smallInt13 = (int)aReader2["smallInt13"];
					aProgramLine.smallInt14 = (int)aReader2["smallInt14"];
					aProgramLine.smallInt15 = (int)aReader2["smallInt15"];
					aProgramLine.smallInt16 = (int)aReader2["smallInt16"];
					aProgramLine.smallInt17 = (int)aReader2["smallInt17"];
					aProgramLine.smallInt18 = (int)aReader2["smallInt18"];
					aProgramLine.smallInt19 = (int)aReader2["smallInt19"];
					aProgramLine.smallInt20 = (int)aReader2["smallInt20"];
					aProgramLine.smallInt21 = (int)aReader2["smallInt21"];
					aProgramLine.smallInt22 = (int)aReader2["smallInt22"];
					aProgramLine.smallInt23 = (int)aReader2["smallInt23"];
					// decimal1 and decimal2 arrive as decimal and are kept as double, while
					// doubleprecision arrives as double and is rounded to a whole number by
					// Convert.ToInt64.
					aProgramLine.decimal1 = Convert.ToDouble((decimal)aReader2["decimal1"]);
					aProgramLine.decimal2 = Convert.ToDouble((decimal)aReader2["decimal2"]);
					aProgramLine.doubleprecision = Convert.ToInt64((double)aReader2["doubleprecision"]);
					// Lines are keyed by their int step number, so a duplicate step number
					// replaces the earlier line; this needs a header row to have been read,
					// otherwise aProgramProcess is null here.
					aProgramProcess.ProgramLineHT[aProgramLine.StepNumber] = aProgramLine;
				}
				aReader2.Close();

				// The commit happens only after both readers have been fully consumed and closed.
				myTransaction.Commit();
			} 
			catch (Exception e) 
			{
				// On failure the transaction is disposed without an explicit rollback call, and
				// the shared connection is closed and reopened so the next caller starts on a
				// fresh connection.
				if (myTransaction != null) 
				{
					myTransaction.Dispose();
				}
				//reset connection & open new one for next transaction
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally 
			{
				// Both commands are disposed on success and failure alike.
				if (aCommand != null) 
				{
					aCommand.Dispose();
				}
				if (aCommand2 != null) 
				{
					aCommand2.Dispose();
				}
			}
			return aProgramProcess;

		}

		/// <summary>
		/// Confirms with Cancel as the default button, so pressing Enter backs out. The target is
		/// then reloaded from the database, so the row ids used for the update are current.
		/// Exceptions from the load leave this handler uncaught.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Warning: Are you sure you want to overwrite program no. " + (int)nudProgramNo.Value,
				"Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
			{
				ProgramProcess aProgramProcess = LoadProgramProcess((int)nudProgramNo.Value);
				if (OverwriteProgramProcess(m_importProgramProcess, aProgramProcess, aProgramProcess.ProgramProcessNumber)) 
				{
					MessageBox.Show("Import succeeded!");
					// The form closes only on success; after a failure it stays open so the user
					// can pick another number or try again.
					Close();
				}
				else 
				{
					MessageBox.Show("Import failed!");
				}
			}
		}

		/// <summary>
		/// Builds one header UPDATE and 25 line UPDATEs that copy the new program's values onto the
		/// old program's existing rows. The commands are created without a connection or
		/// transaction and are passed as one list to updateTransaction_Command, whose bool becomes
		/// the result.
		/// </summary>
		private bool OverwriteProgramProcess(ProgramProcess newProgramProcess, ProgramProcess oldProgramProcess, int overwriteProgramProcessNo) 
		{
			ArrayList theTransactionArray = new ArrayList();
			FbCommand aCommand = new FbCommand();
			StringBuilder sqlBuilder = new StringBuilder(4000);

			#region programprocessnumber
			// PROGRAMPROCESSNUMBER is set to the same value that the WHERE clause matches, so the
			// row keeps its number. For example, importing program 7 as number 3 leaves the row as
			// 3 but gives it program 7's name, times and duration.
			sqlBuilder.Append(" UPDATE programprocess SET ");
			sqlBuilder.Append(" PROGRAMPROCESSNUMBER = @ProgramProcessNumber");
			sqlBuilder.Append(" , ");
			sqlBuilder.Append(" NAME = @Name");
			sqlBuilder.Append(" , ");
			sqlBuilder.Append(" STARTTIME = @StartTime");
			sqlBuilder.Append(" , ");
			sqlBuilder.Append(" DURATION = @Duration");
			sqlBuilder.Append(" , ");
			sqlBuilder.Append(" ACTUALSTARTTIME = @ActualStartTime");
			sqlBuilder.Append(" WHERE PROGRAMPROCESSNUMBER = @ProgramProcessNumber");
			aCommand.CommandText = sqlBuilder.ToString();

			aCommand.Parameters.Add("@ProgramProcessNumber",FbDbType.Integer).Value = oldProgramProcess.ProgramProcessNumber;

			aCommand.Parameters.Add("@Name",FbDbType.Text).Value = newProgramProcess.Name;
			// Times are sent as DateTime.Ticks, the same tick count that LoadProgramProcess turns
			// back into a DateTime.
			aCommand.Parameters.Add("@StartTime",FbDbType.BigInt).Value = newProgramProcess.StartTime.Ticks;
			aCommand.Parameters.Add("@Duration",FbDbType.Integer).Value = newProgramProcess.Duration;
			aCommand.Parameters.Add("@ActualStartTime",FbDbType.BigInt).Value = newProgramProcess.ActualStartTime.Ticks;
			theTransactionArray.Add(aCommand);
			#endregion

			// Both programs must hold lines for all steps 1 to 25, because each pair is
			// dereferenced without a check.
			for (int i = 1; i <= 25; i++) 
			{
				// The old line supplies the row Id and foreign key, and the new line supplies
				// every other value, so the target's existing rows are updated in place and stay
				// attached to the target program.
				ProgramLine oldProgramLine = (ProgramLine)oldProgramProcess.ProgramLineHT[i];
				ProgramLine newProgramLine = (ProgramLine)newProgramProcess.ProgramLineHT[i];

				#region programline
				aCommand = new FbCommand();
				sqlBuilder = new StringBuilder(4000);
				sqlBuilder.Append(" UPDATE programline SET ");
				sqlBuilder.Append(" PROGRAMLINETYPE = @Type");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" STEPNUMBER = @StepNumber");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SCALEID = @ScaleId");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" ISACTIVE = @IsActive");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT1 = @SmallInt1");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT2 = @SmallInt2");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT3 = @SmallInt3");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT4 = @SmallInt4");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT5 = @SmallInt5");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT6 = @SmallInt6");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT7 = @SmallInt7");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT8 = @SmallInt8");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT9 = @SmallInt9");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT10 = @SmallInt10");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT11 = @SmallInt11");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT12 = @SmallInt12");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT13 = @SmallInt13");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT14 = @SmallInt14");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT15 = @SmallInt15");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT16 = @SmallInt16");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT17 = @SmallInt17");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT18 = @SmallInt18");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT19 = @SmallInt19");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT20 = @SmallInt20");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT21 = @SmallInt21");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT22 = @SmallInt22");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" SMALLINT23 = @SmallInt23");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" DECIMAL1 = @decimal1");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" DECIMAL2 = @decimal2");
				sqlBuilder.Append(" , ");
				sqlBuilder.Append(" doubleprecision = @doubleprecision");
				sqlBuilder.Append(" WHERE ID = @Id");
				aCommand.CommandText = sqlBuilder.ToString();

				// Convert.ToInt16 throws OverflowException for values outside -32768..32767, for
				// example 40000, and that exception is thrown while the list is still being built.
				aCommand.Parameters.Add("@Type",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.Type);
				aCommand.Parameters.Add("@StepNumber",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.StepNumber);
				aCommand.Parameters.Add("@ScaleId",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.ScaleId);
				aCommand.Parameters.Add("@DigitalAgitatorSpeed",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.DigitalAgitatorSpeed);
				aCommand.Parameters.Add("@AnalogAgitatorSpeed",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.AnalogAgitatorSpeed);
				aCommand.Parameters.Add("@FK_ProgramProcess_Number",FbDbType.SmallInt).Value = Convert.ToInt16(oldProgramLine.FK_ProgramProcess_Number);

				aCommand.Parameters.Add("@IsActive",FbDbType.SmallInt).Value = Convert.ToInt16(newProgramLine.IsActive);
				// The smallInt fields are sent as Integer, the same width LoadProgramProcess reads
				// them back with.
				aCommand.Parameters.Add("@SmallInt1",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt1);
				aCommand.Parameters.Add("@SmallInt2",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt2);
				aCommand.Parameters.Add("@SmallInt3",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt3);
				aCommand.Parameters.Add("@SmallInt4",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt4);
				aCommand.Parameters.Add("@SmallInt5",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt5);
				aCommand.Parameters.Add("@SmallInt6",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt6);
				aCommand.Parameters.Add("@SmallInt7",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt7);
				aCommand.Parameters.Add("@SmallInt8",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt8);
				aCommand.Parameters.Add("@SmallInt9",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt9);
				aCommand.Parameters.Add("@SmallInt10",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt10);
				aCommand.Parameters.Add("@SmallInt11",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt11);
				aCommand.Parameters.Add("@SmallInt12",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt12);
				aCommand.Parameters.Add("@SmallInt13",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt13);
				aCommand.Parameters.Add("@SmallInt14",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt14);
				aCommand.Parameters.Add("@SmallInt15",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt15);
				aCommand.Parameters.Add("@SmallInt16",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt16);
				aCommand.Parameters.Add("@SmallInt17",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt17);
				aCommand.Parameters.Add("@SmallInt18",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt18);
				aCommand.Parameters.Add("@SmallInt19",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt19);
				aCommand.Parameters.Add("@SmallInt20",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt20);
				aCommand.Parameters.Add("@SmallInt21",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt21);
				aCommand.Parameters.Add("@SmallInt22",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt22);
				aCommand.Parameters.Add("@SmallInt23",FbDbType.Integer).Value = Convert.ToInt32(newProgramLine.smallInt23);
				// decimal1, decimal2 and the whole-number doubleprecision value are all bound with
				// the Double parameter type.
				aCommand.Parameters.Add("@decimal1",FbDbType.Double).Value = Convert.ToDouble(newProgramLine.decimal1);
				aCommand.Parameters.Add("@decimal2",FbDbType.Double).Value = Convert.ToDouble(newProgramLine.decimal2);
				aCommand.Parameters.Add("@doubleprecision",FbDbType.Double).Value = Convert.ToInt64(newProgramLine.doubleprecision);
				// The old line's Id picks the row to overwrite, so the row matched for step i is
				// the target's own row for that step.
				aCommand.Parameters.Add("@Id",FbDbType.Integer).Value = oldProgramLine.Id;
				theTransactionArray.Add(aCommand);
				#endregion
			}

			// All 26 commands go to updateTransaction_Command in a single call, header first and
			// then steps in order 1 to 25.
			return Connection.Instance.updateTransaction_Command(theTransactionArray);
		}

	}
}
