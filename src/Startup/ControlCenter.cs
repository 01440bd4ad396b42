/*
 * Starts the panel, then either hands it straight to the project or shows the Control Center. Main
 * sets up the languages with the extra terms and picks the saved one. When the Poweron action is 1
 * and Panel.exe exists, Main starts the project and exits. Otherwise it runs the form while a
 * Transfer listener serves ethernet downloads and uploads. Each tile's key goes through Open,
 * which shows that tile's dialog, stores the results in the ControlCenter section of the settings
 * file and then flushes the file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MyLib;

namespace Startup
{
	/// <summary>
	/// The Control Center: a title, one tile per function and the list of languages.
	/// </summary>
	public class ControlCenter : Form
	{
		/// <summary>
		/// The terms the Startup files use that MyLanguage.Terms lacks: key, English, Hide.
		/// </summary>
		public static string[,] ExtTerms = new string[,]
		{
			{"<=Msg", "__ must be <= __", ""},
			{"AddressWrong", "The IP address is not valid!", ""},
			{"Clear", "Clear", ""},
			{"Clear old project", "Clear old project", ""},
			{"ClearThisProject", "Do you want to clear this project?", ""},
			{"Clock", "Clock", ""},
			{"Connection", "Connection", ""},
			{"Control Center", "Control Center", ""},
			{"Copy", "Copy", ""},
			{"Disable", "Disable", ""},
			{"DO Reverse", "DO Reverse", ""},
			{"Downloading", "Downloading", ""},
			{"Enable", "Enable", ""},
			{"Excutes the program", "Excutes the program", ""},
			{"Gateway", "Gateway", ""},
			{"GatewayWrong", "The gateway is not valid!", ""},
			{"Input", "Input", ""},
			{"IPAddress", "IP Address", ""},
			{"IPMask", "Subnet Mask", ""},
			{"Load", "Load", ""},
			{"Load action", "Load action", ""},
			{"Load and Run", "Load and Run", ""},
			{"Load form removeable disk", "Load from removable disk", ""},
			{"Load from ethernet", "Load from ethernet", ""},
			{"MaskWrong", "The subnet mask is not valid!", ""},
			{"No project found", "No project found", ""},
			{"No removable disk", "No removable disk", ""},
			{"Menu_Download", "Download", ""},
			{"Menu_Upload", "Upload", ""},
			{"Paste", "Paste", ""},
			{"Poweron action", "Poweron action", ""},
			{"Project", "Project", ""},
			{"Run", "Run", ""},
			{"Save", "Save", ""},
			{"Save project to removable disk", "Do you want to save the project to the removable disk?", ""},
			{"Serial Port", "Serial Port", ""},
			{"System", "System", ""},
			{"Waiting", "Waiting...", ""},
			{"Want Load project from removable disk", "Do you want to load the project from the removable disk?", ""}
		};

		private CenterLabel Title;
		private FlowLayoutPanel Tiles;
		public ListBox LangBox;
		/// <summary>
		/// The folder treated as the removable disk. LoadProject hands it to the upload dialog, and
		/// SaveProject writes into its Panel subfolder.
		/// </summary>
		public string RemoveableDisk = "\\Hard Disk";

		[STAThread]
		static void Main()
		{
			// The languages are set up before any form exists, so every caption the constructor
			// sets already comes from the chosen language.
			LangFuncs.CreateLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"), ExtTerms, 1);
			LangFuncs.SetLanguage(GlobalFunc.ReadSetting("Language", "Index", 0));
			// Poweron action 1 starts the project, where there is one, instead of the Control Center.
			if (Read("Poweron", 0) == 1 && RunProject())
				return;
			// The using stops the listener once Application.Run returns, which happens when the
			// Control Center closes; the listener thread is a background thread. The default port
			// is 5100.
			using (Transfer transfer = new Transfer())
			{
				transfer.Start(GlobalFunc.ReadSetting("Transfer", "Port", 5100));
				Application.Run(new ControlCenter());
			}
		}

		public ControlCenter()
		{
			Title = new CenterLabel();
			Title.Dock = DockStyle.Top;
			Title.Height = 40;
			Title.Font = new Font("Tahoma", 16F, FontStyle.Bold);
			LangBox = new ListBox();
			LangBox.Dock = DockStyle.Right;
			LangBox.Width = 160;
			LangBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			Tiles = new FlowLayoutPanel();
			Tiles.Dock = DockStyle.Fill;
			Controls.Add(Tiles);
			Controls.Add(LangBox);
			Controls.Add(Title);
			ClientSize = new Size(640, 400);
			// A press on the form's own background beeps as a touch, while a tile beeps as a
			// click.
			MouseDown += new MouseEventHandler(ControlCenter_MouseDown);

			string[] tiles = { "Project", "Connection", "Clock", "Serial Port", "DO Reverse", "Run" };
			foreach (string key in tiles)
				AddTile(key);
			// Adds one tile per TCP/IP-bound adapter, keyed IP1, IP2 and so on; Open's default
			// case turns the key back into an adapter index, so IP2 gives AdapterNo 1.
			for (int i = 0; i < GlobalFunc.TCPNameList.Length; i++)
				AddTile("IP" + (i + 1));

			LangBox.Items.AddRange(LangFuncs.GetLanguageList());
			if (LangBox.Items.Count > 0)
				LangBox.SelectedIndex = Math.Min(GlobalFunc.ReadSetting("Language", "Index", 0), LangBox.Items.Count - 1);
			LangBox.SelectedIndexChanged += new EventHandler(LangBox_SelectedIndexChanged);
			SetLanguage();
		}

		/// <summary>
		/// A tile keeps its key in Tag. Its caption is the key's term: in English the name of its
		/// bitmap, in another language a caption over the same bitmap.
		/// </summary>
		private void AddTile(string key)
		{
			IconBox tile = new IconBox();
			tile.Size = new Size(140, 90);
			tile.BorderStyle = BorderStyle.FixedSingle;
			tile.Tag = key;
			// The key itself is the starting bitmap name; SetLanguage then replaces it with the
			// key's term.
			tile.CeBitmapFile = key;
			tile.Click += delegate { GlobalFunc.HMIBeep((int)Flag.Click); Open(key); };
			Tiles.Controls.Add(tile);
		}

		public void SetLanguage()
		{
			Text = Title.Text = LangFuncs.GetString("Control Center");
			// Every control in Tiles is cast to IconBox, so Tiles must hold nothing else.
			foreach (IconBox tile in Tiles.Controls)
				tile.CeBitmapFile = LangFuncs.GetString((string)tile.Tag);
			Title.Invalidate();
		}

		private void LangBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The language is switched before SetLanguage reads the terms, and WriteSetting
			// flushes the file at once.
			LangFuncs.SetLanguage(LangBox.SelectedIndex);
			GlobalFunc.WriteSetting("Language", "Index", LangBox.SelectedIndex.ToString());
			SetLanguage();
		}

		private void ControlCenter_MouseDown(object sender, MouseEventArgs e)
		{
			GlobalFunc.HMIBeep((int)Flag.Touch);
		}

		/// <summary>
		/// Static so that Main and Transfer can read these settings without a form.
		/// </summary>
		internal static int Read(string key, int defVal)
		{
			return GlobalFunc.ReadSetting("ControlCenter", key, defVal);
		}

		/// <summary>
		/// Does not flush; Open calls UpdateFile once after all its Store calls.
		/// </summary>
		private static void Store(string key, int value)
		{
			GlobalFunc.Settings.WriteInteger("ControlCenter", key, value);
		}

		/// <summary>
		/// Opens the dialog of a tile and applies what it returns.
		/// </summary>
		public void Open(string key)
		{
			int function;
			switch (key)
			{
				case "Project":
					// The dialog starts from the stored values. Poweron is read by Main,
					// LoadAction by LoadProject, and Download and Upload by Transfer, where any
					// non-zero value refuses that transfer.
					using (Project project = new Project(Read("Poweron", 0), 0, Read("LoadAction", 0), Read("Download", 0), Read("Upload", 0)))
					{
						project.SetLanguage();
						if (project.ShowDialog(this) == DialogResult.OK)
						{
							Store("Poweron", project.comboBox2.SelectedIndex);
							Store("LoadAction", project.comboBox4.SelectedIndex);
							Store("Download", project.vDownload.SelectedIndex);
							Store("Upload", project.vUpload.SelectedIndex);
						}
						// Function is read whether or not the dialog returned OK, and it is acted
						// on only after the dialog has been disposed: 1 loads, 2 saves, 3 clears,
						// and any other value does nothing.
						function = project.Function;
					}
					if (function == 1)
						LoadProject();
					else if (function == 2)
						SaveProject();
					else if (function == 3)
						using (ProjectUpload upload = new ProjectUpload("\\"))
							upload.ClearProject();
					break;
				case "Connection":
					// The stored index becomes the upload dialog's ConnectIdx in LoadProject.
					using (Connection connection = new Connection(Read("Connection", 0)))
						if (connection.ShowDialog(this) == DialogResult.OK)
							Store("Connection", connection.connectBox.SelectedIndex);
					break;
				case "Clock":
					using (ClockForm clock = new ClockForm())
					{
						clock.SetLanguage();
						clock.ShowDialog(this);
					}
					break;
				case "Serial Port":
					using (SerialPortDlg serial = new SerialPortDlg())
						if (serial.ShowDialog(this) == DialogResult.OK)
							serial.SetCOMPort();
					break;
				case "DO Reverse":
					using (DoReverse reverse = new DoReverse())
					{
						// Each DO setting is a list index, stored back unchanged in meaning when
						// the dialog returns OK.
						reverse.comboBox1.SelectedIndex = Read("DO1", 0);
						reverse.comboBox2.SelectedIndex = Read("DO2", 0);
						reverse.comboBox3.SelectedIndex = Read("DO3", 0);
						if (reverse.ShowDialog(this) == DialogResult.OK)
						{
							Store("DO1", reverse.comboBox1.SelectedIndex);
							Store("DO2", reverse.comboBox2.SelectedIndex);
							Store("DO3", reverse.comboBox3.SelectedIndex);
						}
					}
					break;
				case "Run":
					RunProject();
					break;
				default:
					using (EthernetForm ethernet = new EthernetForm())
					{
						// Every tile key that reaches this case has the form IPn; Substring(2)
						// drops the IP prefix, and the number, minus one, is the adapter's
						// position in TCPNameList.
						ethernet.AdapterNo = int.Parse(key.Substring(2)) - 1;
						ethernet.SetLanguage();
						ethernet.ShowDialog(this);
					}
					break;
			}
			// Runs for every key, including Clock and Run, which store nothing.
			GlobalFunc.Settings.UpdateFile();
		}

		/// <summary>
		/// Loads the project over the stored connection; "Load and Run" then starts it.
		/// </summary>
		private void LoadProject()
		{
			// Makes sure RunPath exists before the upload dialog loads into it.
			Directory.CreateDirectory(GlobalFunc.RunPath);
			using (ProjectUpload upload = new ProjectUpload("\\"))
			{
				upload.ConnectIdx = Read("Connection", 0);
				upload.RemoveableDisk = RemoveableDisk;
				// UploadDlg is set only while this dialog is modal. Transfer reads it on its
				// listener thread and refuses a download when it is null or not loading.
				GlobalFunc.UploadDlg = upload;
				DialogResult result = upload.ShowDialog(this);
				GlobalFunc.UploadDlg = null;
				// Only an OK result with LoadAction 1 (Load and Run) starts the project.
				if (result == DialogResult.OK && Read("LoadAction", 0) == 1)
					RunProject();
			}
		}

		/// <summary>
		/// Copies the project's files to the removable disk's Panel folder, replacing what is there.
		/// </summary>
		private void SaveProject()
		{
			if (!Directory.Exists(RemoveableDisk))
			{
				MessageBox.Show(LangFuncs.GetString("No removable disk"), LangFuncs.GetString("System"));
				return;
			}
			string dest = RemoveableDisk + "\\Panel";
			// Empties Panel but keeps the folder; CreateDirectory then covers the first save, when
			// Panel does not exist yet.
			GlobalFunc.DeleteInsideFolder(dest);
			Directory.CreateDirectory(dest);
			// Only the files directly in RunPath are copied, not its subfolders.
			foreach (string file in Directory.GetFiles(GlobalFunc.RunPath))
				File.Copy(file, dest + "\\" + Path.GetFileName(file), true);
		}

		/// <summary>
		/// Starts the project, RunPath\Panel.exe, if there is one.
		/// </summary>
		public static bool RunProject()
		{
			// GetFullPath turns the rooted RunPath into an absolute path, and the working
			// directory is set to the exe's folder so the project's relative paths resolve there.
			string exe = Path.GetFullPath(GlobalFunc.RunPath + "\\Panel.exe");
			if (!File.Exists(exe))
				return false;
			ProcessStartInfo info = new ProcessStartInfo(exe);
			info.UseShellExecute = false;
			info.WorkingDirectory = Path.GetDirectoryName(exe);
			Process.Start(info);
			// True tells Main the project is running, so it returns without showing the Control
			// Center.
			return true;
		}
	}
}
