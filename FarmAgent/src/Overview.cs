/*
 * Runs as a tray window that lists the nodes in the shared agent's node table and edits a list of
 * remote farm agent addresses. The constructor copies the handler's saved addresses into
 * localRemoteFarmAgentList and lbIps, then subscribes to node changes and to session end. Node
 * changes rebuild lvNodes on the UI thread. Add, Remove and Set change only the local list and the
 * list box until Persist hands the list to the handler and reloads from it; Persist and use also
 * switches the handler to the new list. Both exit paths disconnect local PDBs before ending the
 * message loop.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace FarmAgent
{
	public class Overview : System.Windows.Forms.Form
	{
		/// <summary>
		/// Matches the parameterless InternalSafeListViewUpdate, so Control.Invoke can run that
		/// method on the list view's thread.
		/// </summary>
		private delegate void updateListViewDelegate();
		private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader colAddress;
        private System.Windows.Forms.ColumnHeader colPort;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ListView lvNodes;
		private System.Windows.Forms.Label lbKnownNodes;
        private System.Windows.Forms.ColumnHeader colHostname;
        private NotifyIcon notifyIcon1;
        private ContextMenu contextMenu1;
        private MenuItem exitMenuItem;
        private Button btnFarmName;
        private ColumnHeader colAlarmStatus;
        private ColumnHeader colLocal;
        private CheckBox chkConnectToOtherFarm;
        private Label lblIpAddess;
        private TextBox txtIpAddress;
        private Button btnOk;
        private Label lblCurrentIps;
        private GroupBox groupBox1;
        private Button btnAdd;
        private Button btnRemove;
        private ListBox lbIps;
        private Button btnSave;
        private Button btmUndoChanges;
        private ColumnHeader colId;
        private Button btnSaveUse;
        private ColumnHeader colFarmId;
        /// <summary>
        /// Singleton whose NodeList feeds lvNodes and whose connectedPDBsChanged event triggers
        /// each refresh.
        /// </summary>
        private FarmAgentEngine.FarmAgentObjectHolder agent = FarmAgentEngine.FarmAgentObjectHolder.Instance;
        /// <summary>
        /// Working copy of the remote entries. lbIps holds the very same instances, so Remove works
        /// by reference on both, and Set changes the entry seen in both.
        /// </summary>
        private ArrayList localRemoteFarmAgentList = new ArrayList();
        public Overview()
		{
			// InitializeComponent must run first, because the loop below fills lbIps and setting
			// Checked raises a handler that resizes the form.
			InitializeComponent();
            this.Hide();
            ArrayList ipList = FarmAgentEngine.RemoteFarmAgentHandler.Instance.RemoteFarmAgents;
            foreach (FarmAgentEngine.RemoteFarmAgentInfo info in ipList)
            {
                // Each entry is copied into a new object so that edits in the list box change only
                // the local list, never the handler's instances, until persisted.
                FarmAgentEngine.RemoteFarmAgentInfo agentInfo = new FarmAgentEngine.RemoteFarmAgentInfo(info.Ip);
                lbIps.Items.Add(agentInfo);
                localRemoteFarmAgentList.Add(agentInfo);
            }
            // Setting Checked here raises CheckedChanged, which grows the form to show the
            // remote-agent panel whenever saved addresses exist.
            if (ipList.Count > 0)
            {
                this.chkConnectToOtherFarm.Checked = true;
            }
            // The handler can be raised from a non-UI thread; agent_connectedPDBsChanged deals
            // with that.
            agent.connectedPDBsChanged += new FarmAgentEngine.FarmAgentObjectHolder.ConnectedPDBsChanged(agent_connectedPDBsChanged);
            // SessionEnding is a static event, so it is handled even while the form is hidden; the
            // handler runs the same shutdown steps as the Exit menu item.
            Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Overview));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lvNodes = new System.Windows.Forms.ListView();
            this.colAddress = new System.Windows.Forms.ColumnHeader();
            this.colPort = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colHostname = new System.Windows.Forms.ColumnHeader();
            this.colAlarmStatus = new System.Windows.Forms.ColumnHeader();
            this.colLocal = new System.Windows.Forms.ColumnHeader();
            this.colFarmId = new System.Windows.Forms.ColumnHeader();
            this.colId = new System.Windows.Forms.ColumnHeader();
            this.lbKnownNodes = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.btnFarmName = new System.Windows.Forms.Button();
            this.chkConnectToOtherFarm = new System.Windows.Forms.CheckBox();
            this.lblIpAddess = new System.Windows.Forms.Label();
            this.txtIpAddress = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lbIps = new System.Windows.Forms.ListBox();
            this.lblCurrentIps = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSaveUse = new System.Windows.Forms.Button();
            this.btmUndoChanges = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lvNodes
            // 
            this.lvNodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAddress,
            this.colPort,
            this.colType,
            this.colHostname,
            this.colAlarmStatus,
            this.colLocal,
            this.colFarmId,
            this.colId});
            this.lvNodes.Location = new System.Drawing.Point(8, 40);
            this.lvNodes.Name = "lvNodes";
            this.lvNodes.Size = new System.Drawing.Size(688, 248);
            this.lvNodes.SmallImageList = this.imageList1;
            this.lvNodes.TabIndex = 1;
            this.lvNodes.View = System.Windows.Forms.View.Details;
            // 
            // colAddress
            // 
            this.colAddress.Text = "Address";
            this.colAddress.Width = 125;
            // 
            // colPort
            // 
            this.colPort.Text = "Port";
            this.colPort.Width = 42;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 114;
            // 
            // colHostname
            // 
            this.colHostname.Text = "Hostname";
            this.colHostname.Width = 140;
            // 
            // colAlarmStatus
            // 
            this.colAlarmStatus.Text = "AlarmStatus";
            this.colAlarmStatus.Width = 100;
            // 
            // colLocal
            // 
            this.colLocal.Text = "Local";
            // 
            // colFarmId
            // 
            this.colFarmId.Text = "Farm id";
            this.colFarmId.Width = 50;
            // 
            // colId
            // 
            this.colId.Text = "Id";
            this.colId.Width = 40;
            // 
            // lbKnownNodes
            // 
            this.lbKnownNodes.Location = new System.Drawing.Point(8, 16);
            this.lbKnownNodes.Name = "lbKnownNodes";
            this.lbKnownNodes.Size = new System.Drawing.Size(192, 23);
            this.lbKnownNodes.TabIndex = 3;
            this.lbKnownNodes.Text = "Known nodes:";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenu = this.contextMenu1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "FarmAgent";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.exitMenuItem});
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 0;
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // btnFarmName
            // 
            this.btnFarmName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFarmName.Location = new System.Drawing.Point(616, 8);
            this.btnFarmName.Name = "btnFarmName";
            this.btnFarmName.Size = new System.Drawing.Size(80, 24);
            this.btnFarmName.TabIndex = 4;
            this.btnFarmName.Text = "Farm name";
            this.btnFarmName.Click += new System.EventHandler(this.btnFarmName_Click);
            // 
            // chkConnectToOtherFarm
            // 
            this.chkConnectToOtherFarm.Location = new System.Drawing.Point(8, 288);
            this.chkConnectToOtherFarm.Name = "chkConnectToOtherFarm";
            this.chkConnectToOtherFarm.Size = new System.Drawing.Size(208, 24);
            this.chkConnectToOtherFarm.TabIndex = 5;
            this.chkConnectToOtherFarm.Text = "Show connections to other farm";
            this.chkConnectToOtherFarm.CheckedChanged += new System.EventHandler(this.chkConnectToOtherFarm_CheckedChanged);
            // 
            // lblIpAddess
            // 
            this.lblIpAddess.Location = new System.Drawing.Point(16, 32);
            this.lblIpAddess.Name = "lblIpAddess";
            this.lblIpAddess.Size = new System.Drawing.Size(104, 23);
            this.lblIpAddess.TabIndex = 6;
            this.lblIpAddess.Text = "Ip address:";
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.Location = new System.Drawing.Point(16, 56);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.ReadOnly = true;
            this.txtIpAddress.Size = new System.Drawing.Size(152, 20);
            this.txtIpAddress.TabIndex = 7;
            this.txtIpAddress.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(120, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(48, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Set";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lbIps
            // 
            this.lbIps.Location = new System.Drawing.Point(208, 32);
            this.lbIps.Name = "lbIps";
            this.lbIps.Size = new System.Drawing.Size(208, 82);
            this.lbIps.TabIndex = 10;
            this.lbIps.SelectedIndexChanged += new System.EventHandler(this.lbIps_SelectedIndexChanged);
            // 
            // lblCurrentIps
            // 
            this.lblCurrentIps.Location = new System.Drawing.Point(208, 16);
            this.lblCurrentIps.Name = "lblCurrentIps";
            this.lblCurrentIps.Size = new System.Drawing.Size(176, 23);
            this.lblCurrentIps.TabIndex = 11;
            this.lblCurrentIps.Text = "Ip adresses:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSaveUse);
            this.groupBox1.Controls.Add(this.btmUndoChanges);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnRemove);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.lbIps);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Controls.Add(this.txtIpAddress);
            this.groupBox1.Controls.Add(this.lblIpAddess);
            this.groupBox1.Controls.Add(this.lblCurrentIps);
            this.groupBox1.Location = new System.Drawing.Point(8, 312);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(688, 120);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Remote Farmagents on remote farms";
            // 
            // btnSaveUse
            // 
            this.btnSaveUse.Location = new System.Drawing.Point(584, 88);
            this.btnSaveUse.Name = "btnSaveUse";
            this.btnSaveUse.Size = new System.Drawing.Size(96, 24);
            this.btnSaveUse.TabIndex = 16;
            this.btnSaveUse.Text = "Persist and use";
            this.btnSaveUse.Click += new System.EventHandler(this.btnSaveUse_Click);
            // 
            // btmUndoChanges
            // 
            this.btmUndoChanges.Enabled = false;
            this.btmUndoChanges.Location = new System.Drawing.Point(584, 24);
            this.btmUndoChanges.Name = "btmUndoChanges";
            this.btmUndoChanges.Size = new System.Drawing.Size(96, 24);
            this.btmUndoChanges.TabIndex = 15;
            this.btmUndoChanges.Text = "Undo changes";
            this.btmUndoChanges.Click += new System.EventHandler(this.btmUndoChanges_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(584, 56);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "Persist changes";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(432, 64);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.TabIndex = 13;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(432, 32);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 12;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // Overview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(706, 312);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkConnectToOtherFarm);
            this.Controls.Add(this.btnFarmName);
            this.Controls.Add(this.lbKnownNodes);
            this.Controls.Add(this.lvNodes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Overview";
            this.ShowInTaskbar = false;
            this.Text = "Farm agent - v. 2.0.0.0";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Resize += new System.EventHandler(this.Overview_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Overview_Closing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Windows Forms requires a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
            try
            {
                bool hasRightAssemlby = false;
                // Reads the reference metadata of the running assembly, so the check sees the
                // FarmAgentInterface version the program was built against.
                System.Reflection.Assembly interfaceAsm = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName[] references = interfaceAsm.GetReferencedAssemblies();

                foreach (System.Reflection.AssemblyName name in references)
                {
                    // Only a referenced FarmAgentInterface with major version 2 lets the
                    // application start.
                    if (name.Name.Equals("FarmAgentInterface") && name.Version.Major == 2 && name.Version.Minor >= 0 && name.Version.Build >= 0 && name.Version.Revision >= 0)
                        hasRightAssemlby = true;
                }
                // If no matching reference is found, only the message box is shown,
                // Application.Run is never called, and Main returns.
                if (hasRightAssemlby)
                    Application.Run(new Overview());
                else
                    MessageBox.Show("Wrong FarmAgentInterface, please build a right version!!", "FarmAgent");
            }
            catch (Exception e1)
            {
                String text = e1.Message;
                text += e1.StackTrace;
            }
		}

		private void agent_connectedPDBsChanged() 
		{
			// InvokeRequired is true when the event is raised from a thread other than the one
			// that created lvNodes.
			if(this.lvNodes.InvokeRequired) 
			{
				// The event can arrive on a non-UI thread; the update is marshalled onto the list
				// view's thread and runs only there.
				this.lvNodes.Invoke(new updateListViewDelegate(this.InternalSafeListViewUpdate));
				return;
			}
			this.InternalSafeListViewUpdate();
		}
		
		/// <summary>
		/// Rebuilds the whole view each time: it clears every row, then adds one row per node. The
		/// row has eight texts in the same order as the columns, from Address to Id.
		/// </summary>
		private void InternalSafeListViewUpdate()
		{
			Hashtable nodes = agent.NodeList;
			// Rows are cleared before the lock is taken, so an empty node table leaves an empty
			// view.
			lvNodes.Items.Clear();
			// The table is held locked while enumerating so that writers taking the same lock
			// cannot change it mid-loop.
			lock(nodes)
			{
				// Rows follow Hashtable enumeration order, not the order in which nodes were
				// added.
				foreach(PDBServer pdb in nodes.Values)
				{
                    // The three branches build identical text. They differ only in the image index
                    // chosen from the node's Disconnected and Ghost flags.
                    if (!pdb.Disconnected && !pdb.Ghost)
                    {
						string[] items = new string[]
										     {
												 pdb.Ip,
												 pdb.Port.ToString(),
												 pdb.Type.ToString(),
												 pdb.Hostname.ToString(),
												 pdb.AlarmStatus.ToString(),
                                                 pdb.LocalPdb ? "Yes" : "No",
                                                 (pdb.FarmIds != null) ? getStringsFromCollection(pdb.FarmIds) : pdb.FarmId.ToString(), 
                                                 pdb.Id.ToString()
                                             };
                        // Image index 1 marks a connected node, 3 a connected ghost, and 2 a
                        // disconnected one (ghost or not).
                        ListViewItem item = new ListViewItem(items, 1);
                        lvNodes.Items.Add(item);
                    }
                    else if (!pdb.Disconnected && pdb.Ghost)
                    {
                        string[] items = new string[]
										     {
												 pdb.Ip,
												 pdb.Port.ToString(),
												 pdb.Type.ToString(),
												 pdb.Hostname.ToString(),
												 pdb.AlarmStatus.ToString(),
                                                 pdb.LocalPdb ? "Yes" : "No",
                                                 (pdb.FarmIds != null) ? getStringsFromCollection(pdb.FarmIds) : pdb.FarmId.ToString(), 
                                                 pdb.Id.ToString()
                                             };
                        ListViewItem item = new ListViewItem(items, 3);
                        lvNodes.Items.Add(item);                        
                    }
                    else
                    {
                        string[] items = new string[]
										     {
												 pdb.Ip,
												 pdb.Port.ToString(),
												 pdb.Type.ToString(),
												 pdb.Hostname.ToString(),
												 pdb.AlarmStatus.ToString(),
                                                 pdb.LocalPdb ? "Yes" : "No",
                                                 (pdb.FarmIds != null) ? getStringsFromCollection(pdb.FarmIds) : pdb.FarmId.ToString(), 
                                                 pdb.Id.ToString()
                                             };
                        ListViewItem item = new ListViewItem(items, 2);
                        lvNodes.Items.Add(item);
                    }
				}
			}
        }

        /// <summary>
        /// Joins the ids with ", ", e.g. [3, 7] gives "3, 7"; an empty list gives "".
        /// </summary>
        private string getStringsFromCollection(ArrayList c)
        {
            // A separator is added only once retVal is non-empty, so no leading ", " appears.
            string retVal = "";
            foreach (object id in c)
            {
                if (retVal.Length > 0)
                    retVal += ", ";
                retVal += id.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// The form is shown before its state is set to Normal, so a hidden window is made visible
        /// and then restored.
        /// </summary>
        public void ShowApp()
		{
            this.Show();
            this.WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// Minimized stays the window state while the form is hidden; notifyIcon1_DoubleClick reads
		/// that state to decide to show the form again.
		/// </summary>
		public void HideApp()
		{
			this.WindowState = FormWindowState.Minimized;
            this.Hide();
		}

		private void Overview_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the tray icon toggles between shown and hidden, judged by the window
            // state.
            if (this.WindowState == FormWindowState.Minimized)
                this.ShowApp();
            else
                this.HideApp();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is hidden before exiting so it does not linger in the notification
            // area.
            this.notifyIcon1.Visible = false;
            // Local PDBs are disconnected while the message loop is still running, before
            // Application.Exit.
            FarmAgentEngine.FarmAgentObjectHolder.Instance.disconnectAllLocalPDBs();
            // Waits half a second after disconnecting before ending the message loop.
            System.Threading.Thread.Sleep(500);
            Application.Exit();
        }
        /// <summary>
        /// Runs when Windows logs off or shuts down. It performs the same hide, disconnect, wait
        /// and exit steps as exitMenuItem_Click.
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            this.notifyIcon1.Visible = false;
            FarmAgentEngine.FarmAgentObjectHolder.Instance.disconnectAllLocalPDBs();
            System.Threading.Thread.Sleep(500);
            Application.Exit();
        }

        /// <summary>
        /// Rebuilds the local list from a snapshot of the handler's list, again as fresh copies,
        /// discarding any unsaved edits.
        /// </summary>
        private void useHandlerList()
        {
            try
            {
                // The local list is emptied first. If reading the handler fails, the catch leaves
                // it empty or only partly filled.
                localRemoteFarmAgentList.Clear();
                // Cloning gives a snapshot to enumerate, so later changes to the handler's list do
                // not affect this loop. Each entry is then copied again, so local edits never
                // reach the handler's objects.
                ArrayList ipList = (ArrayList)FarmAgentEngine.RemoteFarmAgentHandler.Instance.RemoteFarmAgents.Clone();

                foreach (FarmAgentEngine.RemoteFarmAgentInfo info in ipList)
                    localRemoteFarmAgentList.Add(new FarmAgentEngine.RemoteFarmAgentInfo(info.Ip));

            }
            catch (Exception e)
            {
                string str = e.Message;
            }
        }

        private void resetListBoxItems()
        {
            // Re-adds every local entry so the list box shows the local list in its order,
            // including an address just changed through Set.
            lbIps.Items.Clear();
            foreach (FarmAgentEngine.RemoteFarmAgentInfo info in localRemoteFarmAgentList)
                lbIps.Items.Add(info);
        }

        private void btnFarmName_Click(object sender, EventArgs e)
        {
            // The farm name and id are sent to LAN farm agents only when the dialog returns OK;
            // cancelling sends nothing.
            FarmNameDialog dlg = new FarmNameDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FarmAgentEngine.FarmAgentObjectHolder.Instance.sendFarmNameToLanFarmAgents(dlg.FarmName, dlg.FarmId);
            }
        }

        private void chkConnectToOtherFarm_CheckedChanged(object sender, EventArgs e)
        {
            
            // Setting Checked in the constructor also comes through here, so the form opens taller
            // when saved addresses exist.
            if (this.chkConnectToOtherFarm.Checked)
            {
                // The group box sits at y=312, just below the 312-pixel client area; 128 is its
                // 120-pixel height plus an 8-pixel margin, so checking reveals the box and
                // unchecking hides it again.
                this.Height += 128;
            }
            else
            {
                this.Height -= 128;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FarmAgentEngine.RemoteFarmAgentInfo agentInfo = new FarmAgentEngine.RemoteFarmAgentInfo("0.0.0.0");
            this.lbIps.Items.Add(agentInfo);
            localRemoteFarmAgentList.Add(agentInfo);
            // Any change to the local list enables Undo, which reloads the handler's list.
            this.btmUndoChanges.Enabled = true;
            // The panel cannot be collapsed while entries exist; Remove re-enables this only when
            // the list is empty.
            this.chkConnectToOtherFarm.Enabled = false;
        }

        private void lbIps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection does not empty the text box or its Tag; they keep the last
            // selected entry.
            if (this.lbIps.SelectedItem != null)
            {
                this.txtIpAddress.Enabled = true;
                this.txtIpAddress.ReadOnly = false;
                this.txtIpAddress.Text = ((FarmAgentEngine.RemoteFarmAgentInfo)this.lbIps.SelectedItem).Ip;
                // The selected object is kept in Tag so that Set edits that exact object even if
                // the selection changes afterwards.
                this.txtIpAddress.Tag = this.lbIps.SelectedItem;
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.lbIps.SelectedItem != null)
            {
                // Removes the same instance from both lists, keeping them the same length and
                // order.
                localRemoteFarmAgentList.Remove(this.lbIps.SelectedItem);
                this.lbIps.Items.Remove(this.lbIps.SelectedItem);
                this.btmUndoChanges.Enabled = true;
                this.txtIpAddress.Text = "";
                this.txtIpAddress.Enabled = false;
                // The panel checkbox is enabled again only after the last entry is removed.
                if (this.lbIps.Items.Count == 0)
                {
                    this.chkConnectToOtherFarm.Enabled = true;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Tag is null until an entry has been selected, so Set does nothing before that.
            if (this.txtIpAddress.Tag != null)
            {
                ((FarmAgentEngine.RemoteFarmAgentInfo)this.txtIpAddress.Tag).Ip = this.txtIpAddress.Text;
                // The list box is rebuilt because changing Ip on an item already in it does not
                // redraw its text.
                this.resetListBoxItems();
                this.btmUndoChanges.Enabled = true;
            }
        }

        private void btmUndoChanges_Click(object sender, EventArgs e)
        {
            // The local list is restored from the handler's stored list and the list box is
            // refilled, so every unsaved Add, Remove and Set is discarded.
            this.useHandlerList();
            this.resetListBoxItems();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the local list is handed over here; the handler is not told to switch to it.
            FarmAgentEngine.RemoteFarmAgentHandler.Instance.persistremoteFarmAgentList(this.localRemoteFarmAgentList);
            // Reloads from the handler after persisting so the local list mirrors what was stored.
            this.useHandlerList();
            this.resetListBoxItems();
            // After a save the local list equals the stored one again, so Undo has nothing to
            // restore.
            this.btmUndoChanges.Enabled = false;
        }

        private void btnSaveUse_Click(object sender, EventArgs e)
        {
            // Persists, reloads and refills exactly as btnSave_Click does before switching the
            // handler over.
            FarmAgentEngine.RemoteFarmAgentHandler.Instance.persistremoteFarmAgentList(this.localRemoteFarmAgentList);
            this.useHandlerList();
            this.resetListBoxItems();
            // Unlike Persist changes, this also tells the handler to start using the stored list.
            FarmAgentEngine.RemoteFarmAgentHandler.Instance.useChangedList();
            this.btmUndoChanges.Enabled = false;
        }

        /// <summary>
        /// Minimizing sends the form to the tray only, since it is not shown in the taskbar.
        /// </summary>
        private void Overview_Resize(object sender, EventArgs e)
        {
            // The window state is checked because Resize is also raised for other size changes,
            // such as the checkbox growing or shrinking the form.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.HideApp();
            }
        }
	}
}
