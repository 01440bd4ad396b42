namespace Startup
{
	using System.Text;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using Microsoft.Win32;
	using System.Runtime.InteropServices; // Dll import
	/// <summary>
	/// Summary description for EthernetForm.
	/// </summary>
	public class EthernetForm : Form
	{
		private const string EthernetHead = @"HKEY_LOCAL_MACHINE\Comm\";
		private const string EthernetTail = @"\Parms\TcpIp";
 
		private const uint OPEN_EXISTING = 3;
		private const int INVALID_HANDLE_VALUE = -1;
		private const uint IOCTL_NDIS_REBIND_ADAPTER = 0x17002E;
		private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

		object obj;
		SetTextDlg Keypad;
		public int AdapterNo;
		public string AdapterName;
		private string strKeyName;
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int RegFlushKey(uint hKey);		

		[DllImport("coredll.dll", EntryPoint="CreateFileW", CharSet=CharSet.Unicode)]
		public static extern IntPtr CreateFile(string lpFileName, 
			uint dwDesiredAccess, uint dwShareMode,IntPtr lpSecurityAttributes,
			uint dwCreationDisposition,uint dwFlagsAndAttributes,IntPtr hTemplateFile);
        
		[DllImport("CoreDll.dll")]
		public static extern bool DeviceIoControl(IntPtr m_handle, uint dwIoControlCode,
			byte[] npInBuffer, uint nInBufferSize, 
			byte[] lpOutBuffer, uint nOutBufferSize, 
			ref uint lpBytesReturned, IntPtr lpOverlapped);

		[DllImport("coredll.dll")]
		public static extern int CloseHandle(IntPtr m_handle);

		[DllImport("EthernetNative.dll")]
		static extern void UpdateTCP(byte[] TcpName, int m_Handle);
		
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox vType;
		private System.Windows.Forms.Button OK;
		
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private MyTextBox vAddress;
		private MyTextBox vMask;
		private MyTextBox vGateway;

		public EthernetForm()
		{
			InitializeComponent();
			Keypad = new SetTextDlg();
			vType.SelectedIndex = -1;

			vAddress.MouseDown += new System.EventHandler(IpBox_MouseDown);
			vMask.MouseDown += new System.EventHandler(IpBox_MouseDown);
			vGateway.MouseDown += new System.EventHandler(IpBox_MouseDown);
		}
		public void SetLanguage()
		{
			this.Text = LangFuncs.GetString("Excutes the program");
			label1.Text = LangFuncs.GetString("Type");
			label2.Text = LangFuncs.GetString("IPAddress");
			label3.Text = LangFuncs.GetString("IPMask");
			label4.Text = LangFuncs.GetString("Gateway");
			OK.Text = LangFuncs.GetString("OK");
		}

		string GetString(object obj)
		{
			string ret;
			if (obj != null)
			{
				ret = obj as string;
				if (ret == null)
				{
					string []str = obj as string[];
					if (str == null)
					{
						ret = "0.0.0.0";
					}
					else
					{
						ret = str[0];
					}
				} 
			}
			else
			{
				ret = "0.0.0.0";
			}
			return ret;
		}

		private void EthernetForm_Load(object sender, System.EventArgs e)
		{
			this.Text = "IP"+(AdapterNo+1).ToString();
			this.AdapterName = GlobalFunc.TCPNameList[AdapterNo];
			this.strKeyName = EthernetHead + this.AdapterName + EthernetTail;
			object val;
			val = Registry.GetValue(strKeyName, "EnableDHCP", 1);
			if (val != null)
			{
				vType.SelectedIndex = (int)val;
			}
			val = Registry.GetValue(strKeyName, "IpAddress", "192.168.0.111");
			vAddress.Text = GetString(val);
			if (vAddress.Text == "0.0.0.0")
			{
				vAddress.Text = "192.168.0.111";
			}
			val = Registry.GetValue(strKeyName, "Subnetmask", "255.255.255.0");
			vMask.Text = GetString(val);
			if (vMask.Text == "0.0.0.0")
			{
				vMask.Text = "255.255.255.0";
			}
			val = Registry.GetValue(strKeyName, "DefaultGateway", "");
			vGateway.Text = GetString(val);
		}

		private void vType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (vType.SelectedIndex == 1)
			{
				vAddress.Visible = false;
				vMask.Visible = false;
				vGateway.Visible = false;
			}
			else
			{
				vAddress.Visible= true;
				vMask.Visible = true;
				vGateway.Visible = true;

			}
			
		}

		private void IpBox_MouseDown(object sender, System.EventArgs e)
		{
			GlobalFunc.HMIBeep((int)Flag.Click);
			Keypad.Top = this.Top;
			Keypad.Left = this.Left;
			Keypad.Result = ((Control)sender).Text; 
			Keypad.SelectedIdx = Keypad.Result.Length;
			if (Keypad.ShowDialog() == DialogResult.OK)
				((Control)sender).Text = Keypad.Result;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			GlobalFunc.HMIBeep((int)Flag.Click);
			if (!CheckInput(vAddress.Text.Trim()))
			{
				MessageBox.Show(LangFuncs.GetString("AddressWrong"), "IP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			if (!CheckInput(vMask.Text.Trim()))
			{
				MessageBox.Show(LangFuncs.GetString("MaskWrong"), "IP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			if (!CheckInput(vGateway.Text.Trim())&&vGateway.Text!="")
			{
				MessageBox.Show(LangFuncs.GetString("GatewayWrong"), "IP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			Registry.SetValue(strKeyName, "EnableDHCP", vType.SelectedIndex, RegistryValueKind.DWord);
			Registry.SetValue(strKeyName, "IpAddress", vAddress.Text.Trim(), RegistryValueKind.String);
			Registry.SetValue(strKeyName, "Subnetmask", vMask.Text.Trim(), RegistryValueKind.String);
			Registry.SetValue(strKeyName, "DefaultGateway", vGateway.Text.Trim(), RegistryValueKind.String);
			uint HKEY_LOCAL_MACHINE = 0x80000002;
			RegFlushKey(HKEY_LOCAL_MACHINE);
			this.UpdateAdapter();
			this.Close();
		}

		private bool CheckInput(string CkStr)
		{
			bool CanUse = true;
			int v = -1;
			char []splitChar = new char[]{'.'};
			string[] tmp;
			tmp = CkStr.Split(splitChar);
			if (tmp.Length != 4)
			{
				CanUse = false;
			}
			else
			{
				foreach(string str in tmp)
				{
					
					try
					{
						v = Convert.ToInt32(str);
					}
					catch
					{
						v=-1;
					}
					if (v<0||v>255)
					{
						CanUse = false;
						break;
					}
				}
			}
			return CanUse;
		}

		void UpdateAdapter()
		{
			uint cbRet = 0;
			int i;
			byte[] source;
			source = Encoding.Unicode.GetBytes(AdapterName);
			byte[] dp = new byte[source.Length+4];
			for(i = 0;i<source.Length;i++)
			{
				dp[i] = source[i];
			}
			for(;i<dp.Length;i++)
			{
				dp[i] = 0;
			}
			IntPtr m_handle = CreateFile("NDS0:", 0, 0, IntPtr.Zero, 
				OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);		
			DeviceIoControl(m_handle, IOCTL_NDIS_REBIND_ADAPTER, dp, (uint)(dp.Length), null, 0, 
				ref cbRet, IntPtr.Zero);
		} 

		private void EthernetForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GlobalFunc.HMIBeep((int)Flag.Touch);
		}

		private void vType_GotFocus(object sender, System.EventArgs e)
		{
			GlobalFunc.HMIBeep((int)Flag.Click);		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				Keypad.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this.vType = new System.Windows.Forms.ComboBox();
			this.OK = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.vAddress = new Startup.MyTextBox();
			this.vMask = new Startup.MyTextBox();
			this.vGateway = new Startup.MyTextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(0, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 20);
			this.label1.Text = "Type";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// vType
			// 
			this.vType.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vType.Items.Add("Static");
			this.vType.Items.Add("DHCP");
			this.vType.Location = new System.Drawing.Point(100, 16);
			this.vType.Name = "vType";
			this.vType.Size = new System.Drawing.Size(134, 26);
			this.vType.TabIndex = 4;
			this.vType.SelectedIndexChanged += new System.EventHandler(this.vType_SelectedIndexChanged);
			this.vType.GotFocus += new System.EventHandler(this.vType_GotFocus);
			// 
			// OK
			// 
			this.OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.OK.Location = new System.Drawing.Point(98, 168);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(100, 32);
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(0, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 20);
			this.label2.Text = "Address";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(0, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(94, 20);
			this.label3.Text = "Mask";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(0, 124);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(94, 20);
			this.label4.Text = "Gateway";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// vAddress
			// 
			this.vAddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vAddress.Location = new System.Drawing.Point(98, 52);
			this.vAddress.Name = "vAddress";
			this.vAddress.Size = new System.Drawing.Size(136, 42);
			this.vAddress.TabIndex = 19;
			// 
			// vMask
			// 
			this.vMask.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vMask.Location = new System.Drawing.Point(98, 88);
			this.vMask.Name = "vMask";
			this.vMask.Size = new System.Drawing.Size(136, 42);
			this.vMask.TabIndex = 24;
			// 
			// vGateway
			// 
			this.vGateway.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vGateway.Location = new System.Drawing.Point(98, 124);
			this.vGateway.Name = "vGateway";
			this.vGateway.Size = new System.Drawing.Size(136, 42);
			this.vGateway.TabIndex = 25;
			// 
			// EthernetForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(268, 215);
			this.ControlBox = false;
			this.Controls.Add(this.vGateway);
			this.Controls.Add(this.vMask);
			this.Controls.Add(this.vAddress);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.vType);
			this.Controls.Add(this.OK);
			this.Name = "EthernetForm";
			this.Text = "Ethernet";
			this.Load += new System.EventHandler(this.EthernetForm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EthernetForm_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
