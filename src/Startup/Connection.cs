/*
 * Shows a modal choice between two connection kinds. The caller passes the starting index, and the
 * captions are translated in the constructor. The combo box is public, so the caller can read the
 * choice after the dialog closes. Clicks and touches only beep.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Startup{
	/// <summary>
	/// Summary description for Connection.
	/// </summary>
	public class Connection : System.Windows.Forms.Form{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox connectBox;
		private System.Windows.Forms.Button OK;

		protected override void Dispose(bool disposing){
			if(disposing){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.label1 = new System.Windows.Forms.Label();
			this.connectBox = new System.Windows.Forms.ComboBox();
			this.OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(3, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(111, 20);
			this.label1.Text = "Connection";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// connectBox
			// 
			this.connectBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.connectBox.Items.Add("Removable Disk");
			this.connectBox.Items.Add("Ethernet");
			this.connectBox.Location = new System.Drawing.Point(120, 42);
			this.connectBox.Name = "connectBox";
			this.connectBox.Size = new System.Drawing.Size(124, 26);
			this.connectBox.TabIndex = 3;
			this.connectBox.GotFocus += new EventHandler(this.connectBox_GotFocus);
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.OK.Location = new System.Drawing.Point(83, 109);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(100, 32);
			this.OK.TabIndex = 4;
			this.OK.Text = "OK";
			this.OK.Click += new EventHandler(this.OK_Click);
			// 
			// Connection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(268, 155);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.connectBox);
			this.Name = "Connection";
			this.Text = "Connection";
			this.Activated += new EventHandler(this.Connection_Activated);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Connection_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion

		public Connection(int ConnectIdx){
			InitializeComponent();
			// With two items, only 0, 1 or -1 (no selection) are accepted; other values throw
			// ArgumentOutOfRangeException.
			this.connectBox.SelectedIndex = ConnectIdx;
			this.Text = LangFuncs.GetString("Connection");
			this.label1.Text = LangFuncs.GetString("Connection");
			this.OK.Text = LangFuncs.GetString("OK");
		}

		/// <summary>
		/// The button's DialogResult closes the form; this handler only adds the click beep.
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e){
			GlobalFunc.HMIBeep((int)Flag.Click);
		}

		private void connectBox_SelectedIndexChanged(object sender, System.EventArgs e) {
		}

		private void Connection_Activated(object sender, System.EventArgs e) {
			connectBox_SelectedIndexChanged( sender, e );
		}

		private void Connection_MouseDown(object sender, MouseEventArgs e){
			GlobalFunc.HMIBeep((int)Flag.Touch);
		}

		private void connectBox_GotFocus(object sender, System.EventArgs e){
			GlobalFunc.HMIBeep((int)Flag.Click);
		}	
	}
}
