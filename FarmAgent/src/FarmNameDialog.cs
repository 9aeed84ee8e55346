/*
 * A modal form that asks for a farm name and a numeric farm id. The last pair accepted with OK is
 * kept in static fields, so every later instance starts filled with it. OK closes the form only
 * when the id text parses as an integer. Cancel closes it without storing anything.
 */
using System;
using System.Windows.Forms;

namespace FarmAgent
{
	/// <summary>
	/// Asks for the farm name and farm id that the farm agent sends to the farm agents of the LAN
	/// (Overview's "Farm name" button). The values last accepted are shown again next time.
	/// </summary>
	public class FarmNameDialog : System.Windows.Forms.Form
	{
		private static string lastFarmName = "";
		private static int lastFarmId = 0;

		private System.Windows.Forms.Label lblFarmName;
		private System.Windows.Forms.TextBox txtFarmName;
		private System.Windows.Forms.Label lblFarmId;
		private System.Windows.Forms.TextBox txtFarmId;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public FarmNameDialog()
		{
			InitializeComponent();
			this.txtFarmName.Text = lastFarmName;
			this.txtFarmId.Text = lastFarmId.ToString();
		}

		public string FarmName
		{
			get { return this.txtFarmName.Text; }
		}

		public int FarmId
		{
			get { return int.Parse(this.txtFarmId.Text); }
		}

		private void InitializeComponent()
		{
			this.lblFarmName = new System.Windows.Forms.Label();
			this.txtFarmName = new System.Windows.Forms.TextBox();
			this.lblFarmId = new System.Windows.Forms.Label();
			this.txtFarmId = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFarmName
			// 
			this.lblFarmName.Location = new System.Drawing.Point(8, 12);
			this.lblFarmName.Name = "lblFarmName";
			this.lblFarmName.Size = new System.Drawing.Size(72, 20);
			this.lblFarmName.Text = "Farm name:";
			// 
			// txtFarmName
			// 
			this.txtFarmName.Location = new System.Drawing.Point(88, 8);
			this.txtFarmName.Name = "txtFarmName";
			this.txtFarmName.Size = new System.Drawing.Size(184, 20);
			this.txtFarmName.TabIndex = 0;
			// 
			// lblFarmId
			// 
			this.lblFarmId.Location = new System.Drawing.Point(8, 40);
			this.lblFarmId.Name = "lblFarmId";
			this.lblFarmId.Size = new System.Drawing.Size(72, 20);
			this.lblFarmId.Text = "Farm id:";
			// 
			// txtFarmId
			// 
			this.txtFarmId.Location = new System.Drawing.Point(88, 36);
			this.txtFarmId.Name = "txtFarmId";
			this.txtFarmId.Size = new System.Drawing.Size(80, 20);
			this.txtFarmId.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(116, 68);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// FarmNameDialog
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 100);
			this.Controls.Add(this.lblFarmName);
			this.Controls.Add(this.txtFarmName);
			this.Controls.Add(this.lblFarmId);
			this.Controls.Add(this.txtFarmId);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FarmNameDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Farm name";
			this.ResumeLayout(false);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			int farmId;
			if (!int.TryParse(this.txtFarmId.Text, out farmId))
			{
				MessageBox.Show("The farm id must be a number.", "Farm name");
				// Resetting the result to None keeps the modal form open after the message, so the
				// id can be corrected.
				this.DialogResult = DialogResult.None;
				return;
			}
			lastFarmName = this.FarmName;
			lastFarmId = farmId;
			this.DialogResult = DialogResult.OK;
		}
	}
}
