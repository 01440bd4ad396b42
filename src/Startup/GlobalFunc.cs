using System;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Startup
{
	/// <summary>
	/// The beep codes: a touch of a form's background, or a click on a control.
	/// </summary>
	public enum Flag
	{
		Touch = 0,
		Click = 1
	}

	/// <summary>
	/// Shared state and device work of the Control Center. The device calls go through the
	/// panel's coredll.
	/// </summary>
	public class GlobalFunc
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct SYSTEMTIME
		{
			public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
		}

		[DllImport("coredll.dll")]
		private static extern bool SetLocalTime(ref SYSTEMTIME lpSystemTime);

		[DllImport("coredll.dll", EntryPoint = "SetLocaleInfoW", CharSet = CharSet.Unicode)]
		private static extern bool SetLocaleInfo(uint Locale, uint LCType, string lpLCData);

		[DllImport("coredll.dll")]
		private static extern bool MessageBeep(uint uType);

		[DllImport("coredll.dll", EntryPoint = "AddFontResourceW", CharSet = CharSet.Unicode)]
		private static extern int AddFontResource(string lpszFilename);

		[DllImport("coredll.dll", EntryPoint = "RemoveFontResourceW", CharSet = CharSet.Unicode)]
		private static extern bool RemoveFontResource(string lpFileName);

		[DllImport("coredll.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
		private static extern IntPtr LoadLibrary(string lpLibFileName);

		[DllImport("coredll.dll", EntryPoint = "GetProcAddressW", CharSet = CharSet.Unicode)]
		private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

		[DllImport("coredll.dll")]
		private static extern bool FreeLibrary(IntPtr hLibModule);

		private delegate int DllRegisterServer();

		private const uint LOCALE_USER_DEFAULT = 0x400;
		private const uint LOCALE_SSHORTDATE = 0x1F;
		private const uint LOCALE_STIMEFORMAT = 0x1003;
		private static readonly string[] FontExtensions = { ".ttf", ".ttc", ".otf", ".fon" };

		public static string RunPath = "\\ResidentFlash\\Panel";
		public static ProjectUpload UploadDlg;
		public static string CopyString = "";
		public static PrintCE m_PrintCE = new PrintCE();

		/// <summary>
		/// The settings file, an ini beside the exe. A test points it elsewhere before first use.
		/// </summary>
		public static string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Startup.ini");
		private static IniFile m_Settings;
		public static IniFile Settings
		{
			get
			{
				if (m_Settings == null)
					m_Settings = new IniFile(SettingsFile);
				return m_Settings;
			}
		}

		public static int ReadSetting(string strSec, string strKey, int defVal)
		{
			return Settings.ReadInteger(strSec, strKey, defVal);
		}

		public static void WriteSetting(string strSec, string strKey, string strValue)
		{
			Settings.WriteString(strSec, strKey, strValue);
			Settings.UpdateFile();
		}

		public static void HMIBeep(int type)
		{
			MessageBeep((uint)type);
		}

		public static void CenterWindow(Form form)
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			form.StartPosition = FormStartPosition.Manual;
			form.Left = (screen.Width - form.Width) / 2;
			form.Top = (screen.Height - form.Height) / 2;
		}

		/// <summary>
		/// Types str at the caret, replacing the selection. "\x8" deletes the selection or the
		/// character before the caret. What would pass the box's MaxLength is cut off.
		/// </summary>
		public static void KeyInString(TextBox box, string str)
		{
			int start = box.SelectionStart;
			int len = box.SelectionLength;
			if (str == "\x8")
			{
				str = "";
				if (len == 0 && start > 0)
				{
					start--;
					len = 1;
				}
			}
			int room = box.MaxLength - (box.Text.Length - len);
			if (str.Length > room)
				str = str.Substring(0, Math.Max(room, 0));
			box.Text = box.Text.Remove(start, len).Insert(start, str);
			box.SelectionStart = start + str.Length;
			box.SelectionLength = 0;
		}

		public static string DateFormat
		{
			get
			{
				string str = Settings.ReadString("Clock", "DateFormat");
				return str == "" ? "M/d/yyyy" : str;
			}
		}

		public static string TimeFormat
		{
			get
			{
				string str = Settings.ReadString("Clock", "TimeFormat");
				return str == "" ? "h:mm:ss tt" : str;
			}
		}

		public static void DateFormatSet(string date, string time)
		{
			Settings.WriteString("Clock", "DateFormat", date);
			WriteSetting("Clock", "TimeFormat", time);
			SetLocaleInfo(LOCALE_USER_DEFAULT, LOCALE_SSHORTDATE, date);
			SetLocaleInfo(LOCALE_USER_DEFAULT, LOCALE_STIMEFORMAT, time);
		}

		public static void SetClock(DateTime clk)
		{
			SYSTEMTIME st = new SYSTEMTIME();
			st.wYear = (ushort)clk.Year;
			st.wMonth = (ushort)clk.Month;
			st.wDayOfWeek = (ushort)clk.DayOfWeek;
			st.wDay = (ushort)clk.Day;
			st.wHour = (ushort)clk.Hour;
			st.wMinute = (ushort)clk.Minute;
			st.wSecond = (ushort)clk.Second;
			SetLocalTime(ref st);
		}

		/// <summary>
		/// The network adapters as Windows CE binds them to TCP/IP.
		/// </summary>
		public static string[] TCPNameList
		{
			get
			{
				string[] names = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Comm\Tcpip\Linkage", "Bind", null) as string[];
				return names == null ? new string[0] : names;
			}
		}

		public static void DeleteFolder(string path)
		{
			if (Directory.Exists(path))
				Directory.Delete(path, true);
		}

		public static void DeleteInsideFolder(string path)
		{
			if (!Directory.Exists(path))
				return;
			foreach (string file in Directory.GetFiles(path))
				File.Delete(file);
			foreach (string dir in Directory.GetDirectories(path))
				Directory.Delete(dir, true);
		}

		/// <summary>
		/// A .pak is a zip archive. It is unpacked into dest, which is created if missing; with
		/// clear the old contents of dest go first. A missing .pak unpacks nothing.
		/// </summary>
		public static void UnZipFile(string pak, string dest, bool clear)
		{
			if (!File.Exists(pak))
				return;
			if (clear)
				DeleteFolder(dest);
			Directory.CreateDirectory(dest);
			using (ZipArchive zip = ZipFile.OpenRead(pak))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					string target = Path.Combine(dest, entry.FullName);
					if (entry.Name == "")
					{
						Directory.CreateDirectory(target);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
				}
			}
		}

		public static void ResourceUnpacking()
		{
			UnZipFile(RunPath + "\\Resource.pak", RunPath + "\\Resource", true);
		}

		private static string[] FilesOf(string dir, string[] extensions)
		{
			if (!Directory.Exists(dir))
				return new string[0];
			return Array.FindAll(Directory.GetFiles(dir), delegate(string file)
			{
				return Array.IndexOf(extensions, Path.GetExtension(file).ToLower()) >= 0;
			});
		}

		public static void AddFont(string dir)
		{
			foreach (string file in FilesOf(dir, FontExtensions))
				AddFontResource(file);
		}

		public static void RemoveFont()
		{
			foreach (string file in FilesOf(RunPath + "\\Data", FontExtensions))
				RemoveFontResource(file);
		}

		/// <summary>
		/// Registers each OPC driver DLL in dir by calling its DllRegisterServer.
		/// </summary>
		public static void RegisterOPC(string dir)
		{
			foreach (string file in FilesOf(dir, new string[] { ".dll" }))
			{
				IntPtr lib = LoadLibrary(file);
				if (lib == IntPtr.Zero)
					continue;
				IntPtr proc = GetProcAddress(lib, "DllRegisterServer");
				if (proc != IntPtr.Zero)
					((DllRegisterServer)Marshal.GetDelegateForFunctionPointer(proc, typeof(DllRegisterServer)))();
				FreeLibrary(lib);
			}
		}
	}

	/// <summary>
	/// Keeps the serial port settings of SerialPortDlg in the settings file, as list indices and
	/// the buffer size.
	/// </summary>
	public class PrintCE
	{
		private static readonly string[] Keys = { "BaudRate", "HandShake", "Parity", "StopBits", "DataBits", "BufferSize" };
		private static readonly int[] Defaults = { 4, 0, 0, 0, 0, 5120 };

		public void GetCOMPort(ref int BaudRate, ref int HandShake, ref int Parity, ref int StopBits, ref int DataBits, ref int BufferSize)
		{
			int[] v = new int[Keys.Length];
			for (int i = 0; i < Keys.Length; i++)
				v[i] = GlobalFunc.ReadSetting("SerialPort", Keys[i], Defaults[i]);
			BaudRate = v[0]; HandShake = v[1]; Parity = v[2]; StopBits = v[3]; DataBits = v[4]; BufferSize = v[5];
		}

		public void SetCOMPort(int BaudRate, int HandShake, int Parity, int StopBits, int DataBits, int BufferSize)
		{
			int[] v = { BaudRate, HandShake, Parity, StopBits, DataBits, BufferSize };
			for (int i = 0; i < Keys.Length; i++)
				GlobalFunc.Settings.WriteInteger("SerialPort", Keys[i], v[i]);
			GlobalFunc.Settings.UpdateFile();
		}
	}
}
