/*
 * Moves program process records between a Firebird database and XML files, and runs SQL script
 * files against the same database. When the form loads, every ProgramProcess row and its
 * ProgramLine rows are read into m_programProcessHT, keyed by process number, and listed in the
 * Export tab. Export writes the checked processes to an XML file the user picks. Choosing the
 * Import tab parses such a file into m_importedProgramProcessHT and shows it as a tree, from which
 * one process can be handed to ProgramProcessImportForm. Both the list and the tree show entries
 * as "number :   name", and the handlers get the number back by splitting that text on ':'.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using System.Xml;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using System.IO;

namespace MibeVo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the Export, Import and Run Scripts tabs. Its SelectedIndexChanged handler opens
		/// the import file dialog every time the Import tab is chosen.
		/// </summary>
		private System.Windows.Forms.TabControl tcMaster;
		private System.Windows.Forms.TabPage tpExport;
		private System.Windows.Forms.TabPage tpImport;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnExport;
		/// <summary>
		/// Each item is the text "number :   name". btnExport_Click gets the process number back
		/// from the part before the first ':'.
		/// </summary>
		private System.Windows.Forms.CheckedListBox clbProgramProcess;
		/// <summary>
		/// Shows the imported processes under rootNode, each with its step lines as child nodes.
		/// </summary>
		private System.Windows.Forms.TreeView tvProgramProcess;
        private System.Windows.Forms.Button btnImport;
        /// <summary>
        /// The single top-level node that loadImportData creates. btnImport_Click accepts only
        /// nodes whose parent is this node, so step nodes and the root itself are rejected.
        /// </summary>
        private System.Windows.Forms.TreeNode rootNode;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Maps process number to ProgramProcess as read from the database. It is filled once, by
		/// LoadExportData during Form1_Load, and read by the export handler.
		/// </summary>
		private Hashtable m_programProcessHT = new System.Collections.Hashtable();
        /// <summary>
        /// Maps process number to ProgramProcess as parsed from an XML file. It is cleared and
        /// refilled on each import load, and read by btnImport_Click.
        /// </summary>
        private Hashtable m_importedProgramProcessHT = new System.Collections.Hashtable();
        private TabPage tabPage1;
        private Button btnRun;
        private TextBox txtScriptFileName;
        private Label label2;
        private Button btnSelectScriptFile;
	
		/// <summary>
		/// Only builds the controls here; the database is read later, in Form1_Load.
		/// </summary>
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not when the form is
			// finalized.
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
            this.tcMaster = new System.Windows.Forms.TabControl();
            this.tpExport = new System.Windows.Forms.TabPage();
            this.btnExport = new System.Windows.Forms.Button();
            this.clbProgramProcess = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpImport = new System.Windows.Forms.TabPage();
            this.btnImport = new System.Windows.Forms.Button();
            this.tvProgramProcess = new System.Windows.Forms.TreeView();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnSelectScriptFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtScriptFileName = new System.Windows.Forms.TextBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.tcMaster.SuspendLayout();
            this.tpExport.SuspendLayout();
            this.tpImport.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMaster
            // 
            this.tcMaster.Controls.Add(this.tpExport);
            this.tcMaster.Controls.Add(this.tpImport);
            this.tcMaster.Controls.Add(this.tabPage1);
            this.tcMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMaster.Location = new System.Drawing.Point(0, 0);
            this.tcMaster.Name = "tcMaster";
            this.tcMaster.SelectedIndex = 0;
            this.tcMaster.Size = new System.Drawing.Size(536, 382);
            this.tcMaster.TabIndex = 0;
            this.tcMaster.SelectedIndexChanged += new System.EventHandler(this.tcMaster_SelectedIndexChanged);
            // 
            // tpExport
            // 
            this.tpExport.Controls.Add(this.btnExport);
            this.tpExport.Controls.Add(this.clbProgramProcess);
            this.tpExport.Controls.Add(this.label1);
            this.tpExport.Location = new System.Drawing.Point(4, 22);
            this.tpExport.Name = "tpExport";
            this.tpExport.Size = new System.Drawing.Size(528, 356);
            this.tpExport.TabIndex = 0;
            this.tpExport.Text = "Export";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(448, 328);
            this.btnExport.Name = "btnExport";
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // clbProgramProcess
            // 
            this.clbProgramProcess.Location = new System.Drawing.Point(8, 32);
            this.clbProgramProcess.Name = "clbProgramProcess";
            this.clbProgramProcess.Size = new System.Drawing.Size(512, 274);
            this.clbProgramProcess.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "ProgramProcess";
            // 
            // tpImport
            // 
            this.tpImport.Controls.Add(this.btnImport);
            this.tpImport.Controls.Add(this.tvProgramProcess);
            this.tpImport.Location = new System.Drawing.Point(4, 22);
            this.tpImport.Name = "tpImport";
            this.tpImport.Size = new System.Drawing.Size(528, 356);
            this.tpImport.TabIndex = 1;
            this.tpImport.Text = "Import";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(440, 328);
            this.btnImport.Name = "btnImport";
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // tvProgramProcess
            // 
            this.tvProgramProcess.ImageIndex = -1;
            this.tvProgramProcess.Location = new System.Drawing.Point(8, 8);
            this.tvProgramProcess.Name = "tvProgramProcess";
            this.tvProgramProcess.SelectedImageIndex = -1;
            this.tvProgramProcess.Size = new System.Drawing.Size(512, 312);
            this.tvProgramProcess.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnSelectScriptFile);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtScriptFileName);
            this.tabPage1.Controls.Add(this.btnRun);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(528, 356);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Run Scripts";
            // 
            // btnSelectScriptFile
            // 
            this.btnSelectScriptFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectScriptFile.Location = new System.Drawing.Point(432, 16);
            this.btnSelectScriptFile.Name = "btnSelectScriptFile";
            this.btnSelectScriptFile.TabIndex = 3;
            this.btnSelectScriptFile.Text = "Select script";
            this.btnSelectScriptFile.Click += new System.EventHandler(this.btnSelectScriptFile_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Script file:";
            // 
            // txtScriptFileName
            // 
            this.txtScriptFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScriptFileName.Location = new System.Drawing.Point(112, 16);
            this.txtScriptFileName.Name = "txtScriptFileName";
            this.txtScriptFileName.Size = new System.Drawing.Size(304, 20);
            this.txtScriptFileName.TabIndex = 1;
            this.txtScriptFileName.Text = "";
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(432, 64);
            this.btnRun.Name = "btnRun";
            this.btnRun.TabIndex = 0;
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 382);
            this.Controls.Add(this.tcMaster);
            this.Name = "Form1";
            this.Text = "ObdeNix program import / Export";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tcMaster.ResumeLayout(false);
            this.tpExport.ResumeLayout(false);
            this.tpImport.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until this form closes.
			Application.Run(new Form1());
		}

		/// <summary>
		/// Loads the database data, then lists the processes in ascending number order by placing
		/// each one into a 99-slot array at index number - 1. For example, process 7 lands in
		/// items[6] whatever order the hashtable yields. Numbers of 0 or below are skipped, and a
		/// number above 99 throws IndexOutOfRangeException.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			LoadExportData();
			string [] items = new string[99];

			foreach (ProgramProcess pp in m_programProcessHT.Values)
			{
				if (pp.ProgramProcessNumber > 0)
					items[pp.ProgramProcessNumber - 1] = pp.ProgramProcessNumber + " :   " + pp.Name;
			}

			// Empty slots are numbers that have no process; skipping them keeps the list free of
			// gaps.
			foreach (string item in items)
			{
				if (item != null)
					clbProgramProcess.Items.Add(item);
			}
			// Lets a single click toggle an item's check mark.
			clbProgramProcess.CheckOnClick = true;

		}


		/// <summary>
		/// Reads both tables inside one transaction on the connection from Connection.Instance.
		/// Processes are read first because each line row is attached to its parent in
		/// m_programProcessHT. If any step fails, the transaction is disposed, the connection is
		/// closed and reopened, and the exception is rethrown to the caller.
		/// </summary>
		private void LoadExportData()
		{
			ProgramProcess programProcess = null;
			FbTransaction businessLogicTransaction = null;

			FbCommand cmd = new FbCommand();
			FbCommand cmdStep = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
	
			// All columns are fetched, but the fields below are read by column name, so column
			// order does not matter.
			string query = @"SELECT * FROM ProgramProcess";
	
			try
			{
				#region ProgramProcess
				businessLogicTransaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				cmd = new FbCommand(query, conn,  businessLogicTransaction);

				FbDataReader dataReader = cmd.ExecuteReader();

				while (dataReader.Read())
				{
					programProcess = new ProgramProcess(
						(int)dataReader["ProgramProcessNumber"]);
					programProcess.Name =(string) dataReader["Name"];
					// starttime is stored as a double and converted to a tick count.
					// Convert.ToInt64 rounds to the nearest whole number, so 12.6 becomes 13
					// ticks.
					programProcess.StartTime = new DateTime(Convert.ToInt64((Double)dataReader["starttime"]));
					programProcess.Duration = (int)dataReader["Duration"];
					programProcess.ActualStartTime = new DateTime(Convert.ToInt64((Double)dataReader["ActualStartTime"]));
					
					// Hashtable.Add throws if two rows share a ProgramProcessNumber.
					m_programProcessHT.Add(programProcess.ProgramProcessNumber,programProcess);

				}

				dataReader.Close();
				#endregion

				#region ProgramLine

				string queryStep = @"SELECT * FROM ProgramLine";
				cmdStep = new FbCommand(queryStep, conn,  businessLogicTransaction);
				ProgramLine programStep = null;
				FbDataReader stepDataReader = cmdStep.ExecuteReader();
				
				while (stepDataReader.Read())
				{
					// These columns are unboxed as short and then widened. A column that comes
					// back as any other type throws InvalidCastException, which goes to the catch
					// block below.
					programStep = new ProgramLine((int) stepDataReader["id"],
									Convert.ToInt32((short) stepDataReader["programlinetype"]),
									Convert.ToInt32((short) stepDataReader["stepnumber"]),
									Convert.ToInt32((short) stepDataReader["scaleid"]),
									Convert.ToInt32((short) stepDataReader["digitalagitatorspeed"]),
									Convert.ToInt32((short) stepDataReader["analogagitatorspeed"]),
									Convert.ToInt32((short) stepDataReader["fk_programprocess_number"]),
									Convert.ToInt32((short) stepDataReader["isactive"]));
					// These columns are unboxed straight to int, so the reader must return Int32
					// for them; a boxed short here throws InvalidCastException.
					programStep.smallInt1 = (int) stepDataReader["smallInt1"];
					programStep.smallInt2 = (int) stepDataReader["smallInt2"];
					programStep.smallInt3 = (int) stepDataReader["smallInt3"];
					programStep.smallInt4 = (int) stepDataReader["smallInt4"];
					programStep.smallInt5 = (int) stepDataReader["smallInt5"];
					programStep.smallInt6 = (int) stepDataReader["smallInt6"];
					programStep.smallInt7 = (int) stepDataReader["smallInt7"];
					programStep.smallInt8 = (int) stepDataReader["smallInt8"];
					programStep.smallInt9 = (int) stepDataReader["smallInt9"];
					programStep.smallInt10 = (int) stepDataReader["smallInt10"];
					programStep.smallInt11 = (int) stepDataReader["smallInt11"];
					programStep.smallInt12 = (int) stepDataReader["smallInt12"];
					programStep.smallInt13 = (int) stepDataReader["smallInt13"];
					programStep.smallInt14 = (int) stepDataReader["smallInt14"];
					programStep.smallInt15 = (int) stepDataReader["smallInt15"];
					programStep.smallInt16 = (int) stepDataReader["smallInt16"];
					programStep.smallInt17 = (int) stepDataReader["smallInt17"];
					programStep.smallInt18 = (int) stepDataReader["smallInt18"];
					programStep.smallInt19 = (int) stepDataReader["smallInt19"];
					programStep.smallInt20 = (int) stepDataReader["smallInt20"];
					programStep.smallInt21 = (int) stepDataReader["smallInt21"];
					programStep.smallInt22 = (int) stepDataReader["smallInt22"];
					programStep.smallInt23 = (int) stepDataReader["smallInt23"];
					// The decimal columns are held as double on the entity, while doubleprecision
					// is rounded to a whole Int64.
					programStep.decimal1 = Convert.ToDouble((decimal) stepDataReader["decimal1"]);
					programStep.decimal2 = Convert.ToDouble((decimal) stepDataReader["decimal2"]);
					programStep.doubleprecision = Convert.ToInt64((Double) stepDataReader["doubleprecision"]);

					((ProgramProcess)m_programProcessHT[programStep.FK_ProgramProcess_Number]).ProgramLineHT[programStep.StepNumber] = programStep;
				}
				
				stepDataReader.Close();
				#endregion

				// Commits the transaction once both readers have been read and closed.
				businessLogicTransaction.Commit();
			}
			catch (Exception e)
			{
				// Resets the shared connection so later calls start on a fresh one, then rethrows.
				if (businessLogicTransaction != null) businessLogicTransaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
				if (cmdStep != null) cmdStep.Dispose();
			}
		}

		/// <summary>
		/// Builds one XML document: a ProgramProcessData root with one ProgramProcess element per
		/// checked item, each holding one ProgramLine child per line. Every value is written as a
		/// string attribute, and loadImportData reads each one back with a matching Convert call.
		/// Numbers are formatted and parsed with the current culture, so a file reads back
		/// correctly under the same culture settings. Any failure is shown in a message box.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try{
				XmlDocument xmlDoc = new XmlDocument();

				// The elements carry a namespace URI, but the attributes are created without one.
				xmlDoc.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element,"","ProgramProcessData","www.vendor.example"));
				int programProcessNumber = 0;

				ProgramProcess pp = null;

				foreach (String selection in clbProgramProcess.CheckedItems)
				{
					// For example, "12 :   Mix" splits to "12 ", which trims to 12.
					programProcessNumber = Convert.ToInt32(selection.Split(':')[0].Trim());
					pp = (ProgramProcess)m_programProcessHT[programProcessNumber];


					XmlNode programProcessNode = xmlDoc.CreateNode(XmlNodeType.Element,"","ProgramProcess","www.vendor.example");
					XmlAttribute ppAttrb = xmlDoc.CreateAttribute("ProgramProcessNumber");
					ppAttrb.Value = pp.ProgramProcessNumber.ToString();
					programProcessNode.Attributes.Append(ppAttrb);

					ppAttrb = xmlDoc.CreateAttribute("Name");
					// A null name is written as an empty string, so the attribute always exists;
					// the import reads every attribute and fails on any that is missing.
					ppAttrb.Value = pp.Name == null ? "" : pp.Name;
					programProcessNode.Attributes.Append(ppAttrb);

					ppAttrb = xmlDoc.CreateAttribute("StartTime");
					// Dates are stored as tick counts and rebuilt on import with new
					// DateTime(long).
					ppAttrb.Value = pp.StartTime.Ticks.ToString();
					programProcessNode.Attributes.Append(ppAttrb);

					ppAttrb = xmlDoc.CreateAttribute("Duration");
					ppAttrb.Value = pp.Duration.ToString();
					programProcessNode.Attributes.Append(ppAttrb);

					ppAttrb = xmlDoc.CreateAttribute("ActualStartTime");
					ppAttrb.Value = pp.ActualStartTime.Ticks.ToString();
					programProcessNode.Attributes.Append(ppAttrb);

					// Lines are written in hashtable order, not step order. The import keys them
					// by StepNumber again, so their order in the file does not matter.
					foreach (ProgramLine stepNode in pp.ProgramLineHT.Values)
					{
						XmlNode programStepNode = xmlDoc.CreateNode(XmlNodeType.Element,"","ProgramLine","www.vendor.example");

                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "Id", stepNode.Id.ToString()));
                        // Enum values are written as their integers and cast back to the enum type
                        // on import.
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "Type", ((int)stepNode.Type).ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "IsActive", stepNode.IsActive.ToString())); 
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "ScaleId", stepNode.ScaleId.ToString()));
                        // Null text is written as an empty string for the same reason as Name
                        // above.
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "Activity", stepNode.Activity == null ? "" : stepNode.Activity));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "AnalogAgitatorSpeed", stepNode.AnalogAgitatorSpeed.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "DigitalAgitatorSpeed", ((int)stepNode.DigitalAgitatorSpeed).ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "FK_ProgramProcess_Number", stepNode.FK_ProgramProcess_Number.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "StepNumber", stepNode.StepNumber.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "TypeStr", stepNode.TypeStr == null ? "" : stepNode.TypeStr));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt1", stepNode.smallInt1.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt2", stepNode.smallInt2.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt3", stepNode.smallInt3.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt4", stepNode.smallInt4.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt5", stepNode.smallInt5.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt6", stepNode.smallInt6.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt7", stepNode.smallInt7.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt8", stepNode.smallInt8.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt9", stepNode.smallInt9.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt10", stepNode.smallInt10.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt11", stepNode.smallInt11.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt12", stepNode.smallInt12.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt13", stepNode.smallInt13.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt14", stepNode.smallInt14.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt15", stepNode.smallInt15.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt16", stepNode.smallInt16.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt17", stepNode.smallInt17.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt18", stepNode.smallInt18.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt19", stepNode.smallInt19.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt20", stepNode.smallInt20.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt21", stepNode.smallInt21.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt22", stepNode.smallInt22.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "smallInt23", stepNode.smallInt23.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "decimal1", stepNode.decimal1.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "decimal2", stepNode.decimal2.ToString()));
                        programStepNode.Attributes.Append(createAttribute(xmlDoc, "doubleprecision", stepNode.doubleprecision.ToString()));

						programProcessNode.AppendChild(programStepNode);
					}

					xmlDoc.DocumentElement.AppendChild(programProcessNode);
				} //foreach ending.

				// The document is saved only if the user confirms the dialog; cancelling throws
				// the built document away.
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
				saveFileDialog.Filter = "ObdeNix data|*.xml" ;
				saveFileDialog.FileName = "ObdeNix Programprocess";
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					xmlDoc.Save(saveFileDialog.FileName);

					MessageBox.Show("Export done!");
				}
			}
			catch (Exception theException)
			{
				MessageBox.Show(theException.Message + "\n" + theException.StackTrace);
			}

		}

        /// <summary>
        /// Creates an attribute with no namespace, owned by xmlDoc but not yet attached; callers
        /// append it to their element.
        /// </summary>
        private XmlAttribute createAttribute(XmlDocument xmlDoc, string description, string value)
        {
            XmlAttribute attribute = xmlDoc.CreateAttribute(description);
            attribute.Value = value;
            return attribute;
        }


		/// <summary>
		/// Opens the import dialog on every switch to the Import tab. Cancelling it leaves the
		/// previous tree and table unchanged.
		/// </summary>
		private void tcMaster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tcMaster.SelectedTab == tpImport)
			{
				loadImportData();
			}
		}


		/// <summary>
		/// Does the reverse of btnExport_Click: it parses the chosen file into
		/// m_importedProgramProcessHT and rebuilds the tree. Any parse or lookup failure is caught
		/// and shown, and the tree is rebuilt only after the whole file has been read.
		/// </summary>
		private void loadImportData()
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "ObdeNix data|*.xml" ;
			fileDialog.Multiselect = false;
			fileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
		
			if (fileDialog.ShowDialog()  == DialogResult.OK)
			{
				try{

					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, Load does not fetch external resources such as DTDs
					// referenced by the file.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(fileDialog.FileName);
					
					// Finds the root element by its name. If it is missing, root is null and the
					// loop below throws NullReferenceException.
					XmlNode root = xmlDoc["ProgramProcessData"];
				
					// The table is cleared before parsing, so if parsing fails partway it holds
					// only the processes read up to that point.
					m_importedProgramProcessHT.Clear();
				
					ProgramProcess pp = null;
				
					// Every child of the root is treated as a process element. A child without
					// attributes, such as an XML comment, throws NullReferenceException.
					foreach (XmlNode selection in root.ChildNodes)
					{
						// A missing attribute makes the indexer return null, and .Value then
						// throws NullReferenceException.
						int programProcessNumber = Convert.ToInt32(selection.Attributes["ProgramProcessNumber"].Value);
					
						pp = new ProgramProcess(programProcessNumber );
						pp.Name = selection.Attributes["Name"].Value;
						pp.StartTime = new DateTime(Convert.ToInt64(selection.Attributes["StartTime"].Value));
						pp.Duration = Convert.ToInt32(selection.Attributes["Duration"].Value);
						pp.ActualStartTime = new DateTime(Convert.ToInt64(selection.Attributes["ActualStartTime"].Value));
					
						// Add program steps.
						foreach (XmlNode node in selection.ChildNodes)
						{
							// Each line is built with the parameterless constructor and filled
							// from attributes; the database path uses the positional constructor
							// instead.
							ProgramLine step = new ProgramLine();

                            step.Activity = node.Attributes["Activity"].Value;
                            step.AnalogAgitatorSpeed = Convert.ToInt32(node.Attributes["AnalogAgitatorSpeed"].Value);
							step.DigitalAgitatorSpeed = (AgitatorSpeed) Convert.ToInt32(node.Attributes["DigitalAgitatorSpeed"].Value);
                            step.FK_ProgramProcess_Number = Convert.ToInt32(node.Attributes["FK_ProgramProcess_Number"].Value);
                            step.Id = Convert.ToInt32(node.Attributes["Id"].Value);
                            step.IsActive= Convert.ToInt32(node.Attributes["IsActive"].Value);
                            step.ScaleId = Convert.ToInt32(node.Attributes["ScaleId"].Value);
                            step.StepNumber = Convert.ToInt32(node.Attributes["StepNumber"].Value);
                            step.Type = (ProgramLineType) Convert.ToInt32(node.Attributes["Type"].Value);
                            step.TypeStr = node.Attributes["TypeStr"].Value;
                            step.smallInt1 = Convert.ToInt32(node.Attributes["smallInt1"].Value);
                            step.smallInt2 = Convert.ToInt32(node.Attributes["smallInt2"].Value);
                            step.smallInt3 = Convert.ToInt32(node.Attributes["smallInt3"].Value);
                            step.smallInt4 = Convert.ToInt32(node.Attributes["smallInt4"].Value);
                            step.smallInt5 = Convert.ToInt32(node.Attributes["smallInt5"].Value);
                            step.smallInt6 = Convert.ToInt32(node.Attributes["smallInt6"].Value);
                            step.smallInt7 = Convert.ToInt32(node.Attributes["smallInt7"].Value);
                            step.smallInt8 = Convert.ToInt32(node.Attributes["smallInt8"].Value);
                            step.smallInt9 = Convert.ToInt32(node.Attributes["smallInt9"].Value);
                            step.smallInt10 = Convert.ToInt32(node.Attributes["smallInt10"].Value);
                            step.smallInt11 = Convert.ToInt32(node.Attributes["smallInt11"].Value);
                            step.smallInt12 = Convert.ToInt32(node.Attributes["smallInt12"].Value);
                            step.smallInt13 = Convert.ToInt32(node.Attributes["smallInt13"].Value);
                            step.smallInt14 = Convert.ToInt32(node.Attributes["smallInt14"].Value);
                            step.smallInt15 = Convert.ToInt32(node.Attributes["smallInt15"].Value);
                            step.smallInt16 = Convert.ToInt32(node.Attributes["smallInt16"].Value);
                            step.smallInt17 = Convert.ToInt32(node.Attributes["smallInt17"].Value);
                            step.smallInt18 = Convert.ToInt32(node.Attributes["smallInt18"].Value);
                            step.smallInt19 = Convert.ToInt32(node.Attributes["smallInt19"].Value);
                            step.smallInt20 = Convert.ToInt32(node.Attributes["smallInt20"].Value);
                            step.smallInt21 = Convert.ToInt32(node.Attributes["smallInt21"].Value);
                            step.smallInt22 = Convert.ToInt32(node.Attributes["smallInt22"].Value);
                            step.smallInt23 = Convert.ToInt32(node.Attributes["smallInt23"].Value);
                            step.decimal1 = Convert.ToDouble(node.Attributes["decimal1"].Value);
                            step.decimal2 = Convert.ToDouble(node.Attributes["decimal2"].Value);
                            step.doubleprecision = Convert.ToInt64(node.Attributes["doubleprecision"].Value);

                            // Keyed by step number; a duplicate step number in the file keeps the
                            // last one.
                            pp.ProgramLineHT[step.StepNumber] = step;
						}
					
					
						// Throws if the file holds two processes with the same number.
						m_importedProgramProcessHT.Add(pp.ProgramProcessNumber,pp);
					}
				
					
				
					tvProgramProcess.Nodes.Clear();
					rootNode = tvProgramProcess.Nodes.Add("ProgramProcess");
				
					TreeNode treeNode = null;
					foreach (ProgramProcess ppdata in m_importedProgramProcessHT.Values)
					{
						treeNode = rootNode.Nodes.Add (ppdata.ProgramProcessNumber + " :   " + ppdata.Name);

						// Shows step numbers 1 through 25 only, so every imported process must
						// have lines keyed 1 to 25. A process with only 20 lines gets null at i =
						// 21 and throws NullReferenceException, while lines above 25 are never
						// shown.
						for (int i = 1; i <= 25; i++)
						{
							ProgramLine step = (ProgramLine)ppdata.ProgramLineHT[i];
							treeNode.Nodes.Add(step.StepNumber + " :   " + step.Type.ToString());
						}
					}

				}
				catch (Exception theException)
				{
					MessageBox.Show(theException.Message + "\n" + theException.StackTrace, "Error!");
				}
			}
		}

		/// <summary>
		/// Accepts only a process node. It gets the process number from the node text in the same
		/// way as the export list, then opens a modeless ProgramProcessImportForm for that imported
		/// ProgramProcess.
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			if (tvProgramProcess.SelectedNode != null && tvProgramProcess.SelectedNode.Parent == rootNode)
			{
				string selection = tvProgramProcess.SelectedNode.Text;
				
				int programProcessNumber;
					
				// For example, "3 :   Rinse" gives 3, which must be a key in
				// m_importedProgramProcessHT.
				programProcessNumber = Convert.ToInt32(selection.Split(':')[0].Trim());

				ProgramProcessImportForm ppImportForm = new ProgramProcessImportForm ((ProgramProcess) m_importedProgramProcessHT[programProcessNumber]);
				ppImportForm.Show();
			}
			else
			{
				MessageBox.Show("Please select a Programprocess");
			}
		}

        /// <summary>
        /// Stores the chosen path in the text box; btnRun_Click reads it from there.
        /// </summary>
        private void btnSelectScriptFile_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "ObdeNix script file|*.txt";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtScriptFileName.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Runs every non-blank line of the script file as one SQL statement, so a statement cannot
        /// span several lines. All statements share one transaction: it is committed only after the
        /// last line runs, and any failure rolls back the statements already executed.
        /// </summary>
        private void btnRun_Click(object sender, System.EventArgs e)
        {
            
            FbConnection conn = Connection.Instance.MyConnection;
            // The transaction is started before the file name is checked.
            FbTransaction businessLogicTransaction = conn.BeginTransaction();
            try
            {
                if (this.txtScriptFileName.Text.Trim().Length > 0)
                {
                    TextReader reader = new StreamReader(this.txtScriptFileName.Text);
                    String line = reader.ReadLine();
                    while (line != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            FbCommand scriptCommand = new FbCommand(line, conn, businessLogicTransaction);
                            scriptCommand.ExecuteNonQuery();
                        }
                        line = reader.ReadLine();
                    }
                    businessLogicTransaction.Commit();
                    MessageBox.Show("Database update done!");
                    // Clears the path only after a successful commit, so the same script is not
                    // run twice by accident.
                    txtScriptFileName.Text = "";
                }
            }
            catch (Exception exp)
            {
                businessLogicTransaction.Rollback();
                MessageBox.Show(exp.Message + "\n" + exp.StackTrace);
            }
            finally
            {
                // Closes the connection from Connection.Instance in every outcome, whether the
                // script succeeded, failed or never ran.
                conn.Close();
            }
        }

  }
}
