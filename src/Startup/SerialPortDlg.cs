/*
 * Shows and edits serial port settings through five drop-down lists and a buffer-size text box. On
 * load, each list is filled from a fixed string array, and the indices and buffer size from
 * GlobalFunc.m_PrintCE.GetCOMPort are shown. OK closes the dialog only when the buffer text parses
 * as an integer no larger than 51200. SetCOMPort then writes the selected indices and the parsed
 * size back through m_PrintCE.SetCOMPort. It relies on that earlier check, so it belongs after an
 * OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Startup
{
	/// <summary>
	/// Dialog for the serial port settings.
	/// </summary>
	public class SerialPortDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox BaudRateBox;
		private System.Windows.Forms.Label lbSpeed;
		private System.Windows.Forms.ComboBox HandShakeBox;
		private System.Windows.Forms.Label lbHandShake;
		private System.Windows.Forms.ComboBox StopbitsBox;
		private System.Windows.Forms.Label lbStopbits;
		private System.Windows.Forms.ComboBox ParityBox;
		private System.Windows.Forms.Label lbParity;
		private System.Windows.Forms.Label lbBufferSize;
		private System.Windows.Forms.ComboBox DatabitsBox;
		private System.Windows.Forms.Label lbDatabits;
		private MyTextBox PortBufferBox;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button DefaultBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Only the position of an entry is passed to SetCOMPort, never its text, so reordering or
		/// inserting entries changes which setting a stored index selects.
		/// </summary>
		private string[] Baudrates	 = {"4800", "9600", "19200", "38400", "57600", "115200"};
		private string[] Handshakes  = {"Software", "Hardware", "None"};
		private string[] Parities	 = {"No parity", "Even", "Odd", "Space", "Mark"};
		private string[] Stopbits	 = {"1 stop bit", "1.5 stop bits", "2 stop bits"};
		private string[] DataBits    = {"8", "7", "6", "5", "4"};
		private int DEFAULT_SERIAL_BUFFER = 5120;		//default value
		private int MAX_SERIAL_BUFFER = 51200;			//Maximum value

		public	SerialPortDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			PortBufferBox.MouseDown += new EventHandler(PortBufferBox_MouseDown);
		}

		private void PortBufferBox_MouseDown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.BaudRateBox = new System.Windows.Forms.ComboBox();
			this.lbSpeed = new System.Windows.Forms.Label();
			this.HandShakeBox = new System.Windows.Forms.ComboBox();
			this.lbHandShake = new System.Windows.Forms.Label();
			this.StopbitsBox = new System.Windows.Forms.ComboBox();
			this.lbStopbits = new System.Windows.Forms.Label();
			this.ParityBox = new System.Windows.Forms.ComboBox();
			this.lbParity = new System.Windows.Forms.Label();
			this.lbBufferSize = new System.Windows.Forms.Label();
			this.DatabitsBox = new System.Windows.Forms.ComboBox();
			this.lbDatabits = new System.Windows.Forms.Label();
			this.PortBufferBox = new Startup.MyTextBox();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OkBtn = new System.Windows.Forms.Button();
			this.DefaultBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// BaudRateBox
			this.BaudRateBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.BaudRateBox.Location = new System.Drawing.Point(13, 31);
			this.BaudRateBox.Name = "BaudRateBox";
			this.BaudRateBox.Size = new System.Drawing.Size(210, 24);
			this.BaudRateBox.TabIndex = 3;
			// lbSpeed
			this.lbSpeed.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbSpeed.Location = new System.Drawing.Point(13, 6);
			this.lbSpeed.Name = "lbSpeed";
			this.lbSpeed.Size = new System.Drawing.Size(210, 20);
			this.lbSpeed.Text = "Baud rate";
			// HandShakeBox
			this.HandShakeBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.HandShakeBox.Location = new System.Drawing.Point(248, 31);
			this.HandShakeBox.Name = "HandShakeBox";
			this.HandShakeBox.Size = new System.Drawing.Size(210, 24);
			this.HandShakeBox.TabIndex = 6;
			// lbHandShake
			this.lbHandShake.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbHandShake.Location = new System.Drawing.Point(248, 6);
			this.lbHandShake.Name = "lbHandShake";
			this.lbHandShake.Size = new System.Drawing.Size(210, 20);
			this.lbHandShake.Text = "Handshake";
			// StopbitsBox
			this.StopbitsBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.StopbitsBox.Location = new System.Drawing.Point(248, 83);
			this.StopbitsBox.Name = "StopbitsBox";
			this.StopbitsBox.Size = new System.Drawing.Size(210, 24);
			this.StopbitsBox.TabIndex = 11;
			// lbStopbits
			this.lbStopbits.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbStopbits.Location = new System.Drawing.Point(248, 58);
			this.lbStopbits.Name = "lbStopbits";
			this.lbStopbits.Size = new System.Drawing.Size(210, 20);
			this.lbStopbits.Text = "Stop bits:";
			// ParityBox
			this.ParityBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.ParityBox.Location = new System.Drawing.Point(13, 83);
			this.ParityBox.Name = "ParityBox";
			this.ParityBox.Size = new System.Drawing.Size(210, 24);
			this.ParityBox.TabIndex = 10;
			// lbParity
			this.lbParity.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbParity.Location = new System.Drawing.Point(13, 58);
			this.lbParity.Name = "lbParity";
			this.lbParity.Size = new System.Drawing.Size(210, 20);
			this.lbParity.Text = "Parity:";
			// lbBufferSize
			this.lbBufferSize.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbBufferSize.Location = new System.Drawing.Point(248, 110);
			this.lbBufferSize.Name = "lbBufferSize";
			this.lbBufferSize.Size = new System.Drawing.Size(210, 20);
			this.lbBufferSize.Text = "Port Buffer Size:";
			// DatabitsBox
			this.DatabitsBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.DatabitsBox.Location = new System.Drawing.Point(13, 135);
			this.DatabitsBox.Name = "DatabitsBox";
			this.DatabitsBox.Size = new System.Drawing.Size(210, 24);
			this.DatabitsBox.TabIndex = 16;
			// lbDatabits
			this.lbDatabits.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbDatabits.Location = new System.Drawing.Point(13, 110);
			this.lbDatabits.Name = "lbDatabits";
			this.lbDatabits.Size = new System.Drawing.Size(210, 20);
			this.lbDatabits.Text = "Data bits:";
			// PortBufferBox
			this.PortBufferBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.PortBufferBox.Location = new System.Drawing.Point(248, 135);
			this.PortBufferBox.Name = "PortBufferBox";
			this.PortBufferBox.Size = new System.Drawing.Size(210, 24);
			this.PortBufferBox.TabIndex = 20;
			// CancelBtn
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.CancelBtn.Location = new System.Drawing.Point(348, 175);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(110, 31);
			this.CancelBtn.TabIndex = 22;
			this.CancelBtn.Text = "Cancel";
			// OkBtn
			this.OkBtn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.OkBtn.Location = new System.Drawing.Point(232, 175);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(110, 31);
			this.OkBtn.TabIndex = 21;
			this.OkBtn.Text = "OK";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// DefaultBtn
			this.DefaultBtn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.DefaultBtn.Location = new System.Drawing.Point(116, 175);
			this.DefaultBtn.Name = "DefaultBtn";
			this.DefaultBtn.Size = new System.Drawing.Size(110, 31);
			this.DefaultBtn.TabIndex = 31;
			this.DefaultBtn.Text = "Default";
			this.DefaultBtn.Click += new System.EventHandler(this.DefaultBtn_Click);
			// SerialPortDlg
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(478, 219);
			this.Controls.Add(this.DefaultBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.PortBufferBox);
			this.Controls.Add(this.lbBufferSize);
			this.Controls.Add(this.DatabitsBox);
			this.Controls.Add(this.lbDatabits);
			this.Controls.Add(this.StopbitsBox);
			this.Controls.Add(this.lbStopbits);
			this.Controls.Add(this.ParityBox);
			this.Controls.Add(this.lbParity);
			this.Controls.Add(this.HandShakeBox);
			this.Controls.Add(this.lbHandShake);
			this.Controls.Add(this.BaudRateBox);
			this.Controls.Add(this.lbSpeed);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SerialPortDlg";
			this.Text = "Serial Port Setup";
			this.Load += new System.EventHandler(this.SerialPortDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SerialPortDlg_Load(object sender, System.EventArgs e)
		{
			// Runs once, when the form first loads, so the lists show the settings that are
			// current at that moment.
			UpdateCOMPortUI();
		}

		/// <summary>
		/// Fill the lists and show the current serial port settings
		/// </summary>
		private void UpdateCOMPortUI()
		{
			int i;

			// Clearing before refilling keeps entries from doubling if this method runs more than
			// once.
			BaudRateBox.Items.Clear();
			for(i = 0; i < Baudrates.Length; i++)
				BaudRateBox.Items.Add(Baudrates[i]);

			HandShakeBox.Items.Clear();
			for(i = 0; i < Handshakes.Length; i++)
				HandShakeBox.Items.Add(Handshakes[i]);

			ParityBox.Items.Clear();
			for (i = 0; i < Parities.Length; i++)
				ParityBox.Items.Add(Parities[i]);

			StopbitsBox.Items.Clear();
			for (i = 0; i < Stopbits.Length; i++)
				StopbitsBox.Items.Add(Stopbits[i]);

			DatabitsBox.Items.Clear();
			for (i = 0; i < DataBits.Length; i++)
				DatabitsBox.Items.Add(DataBits[i]);

			int BaudRateIndex = 0;
			int HandShakeIndex = 0;
			int ParityIndex = 0;
			int StopbitsIndex = 0;
			int DatabitsIndex = 0;
			int PortBufferSize = 0;

			// The returned values are applied directly as SelectedIndex, so an index outside a
			// list's range makes that assignment throw ArgumentOutOfRangeException.
			GlobalFunc.m_PrintCE.GetCOMPort(ref BaudRateIndex, ref HandShakeIndex, ref ParityIndex, ref StopbitsIndex, ref DatabitsIndex, ref PortBufferSize);

			BaudRateBox.SelectedIndex = BaudRateIndex;
			HandShakeBox.SelectedIndex = HandShakeIndex;
			ParityBox.SelectedIndex = ParityIndex;
			StopbitsBox.SelectedIndex = StopbitsIndex;
			DatabitsBox.SelectedIndex = DatabitsIndex;
			PortBufferBox.Text = PortBufferSize.ToString();
		}

		/// <summary>
		/// In the arrays, index 4 is "57600" baud, and index 0 gives Software handshake, No parity,
		/// 1 stop bit and 8 data bits.
		/// </summary>
		private void DefaultBtn_Click(object sender, System.EventArgs e)
		{
			// Restore the default serial port settings
			BaudRateBox.SelectedIndex = 4;
			HandShakeBox.SelectedIndex = 0;
			ParityBox.SelectedIndex = 0;
			StopbitsBox.SelectedIndex = 0;
			DatabitsBox.SelectedIndex = 0;
			PortBufferBox.Text = DEFAULT_SERIAL_BUFFER.ToString();
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			// Empty or non-numeric text is refused like a value above the maximum. A value equal
			// to the maximum (51200) is accepted.
			int size;
			if (!Int32.TryParse(PortBufferBox.Text, out size) || size > this.MAX_SERIAL_BUFFER)
			{
				// OkBtn has no DialogResult of its own, so the form closes only if this handler
				// sets OK. None keeps the dialog open so the value can be corrected.
				this.DialogResult = DialogResult.None;
				// The message is built from the buffer label's text and the maximum, for example
				// with "Port Buffer Size:" and "51200".
				string str = LangFuncs.GetString("<=Msg", lbBufferSize.Text,  MAX_SERIAL_BUFFER.ToString());
				string strTitle = LangFuncs.GetString("Message");
				MessageBox.Show(str, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}else
				this.DialogResult = DialogResult.OK;
		}

		//Update Serial Port
		public	void SetCOMPort()
		{
			// -1 means no baud rate is selected, for example when the lists were never filled. In
			// that case nothing is written.
			if (BaudRateBox.SelectedIndex == -1)
				return;

			// The buffer text is parsed again here; OkBtn_Click has checked that it is a number.
			GlobalFunc.m_PrintCE.SetCOMPort(BaudRateBox.SelectedIndex, HandShakeBox.SelectedIndex, 
				ParityBox.SelectedIndex, StopbitsBox.SelectedIndex, DatabitsBox.SelectedIndex, Int32.Parse(PortBufferBox.Text));
		}
	}
}
