/*
 * Drives the control center's tiles through TestEnv.OnDialog. Each test queues a handler for the
 * dialog type it expects and then calls cc.Open with a tile key. The handler runs from a timer
 * while that dialog is up, fills it in and closes it, and Open returns only after that. The
 * results are then read from the shared settings file, the coredll log, the registry or
 * GlobalFunc's static values. All tests share one log, so log checks use Contains rather than
 * equality.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Startup.Tests
{
	public class ControlCenterTests
	{
		/// <summary>
		/// Touching TestEnv runs its static constructor, which sets the settings file, the log
		/// variable and the languages before any ControlCenter is built.
		/// </summary>
		public ControlCenterTests()
		{
			TestEnv.Init();
		}

		[Fact]
		public void ProjectConnectionAndDoReverseChoicesAreStoredAndPresetNextTime()
		{
			using (ControlCenter cc = new ControlCenter())
			{
				// The handler is queued before Open because Open does not return until the dialog
				// has closed.
				TestEnv.OnDialog<Project>(dlg =>
				{
					dlg.comboBox2.SelectedIndex = 1;
					dlg.comboBox4.SelectedIndex = 1;
					dlg.vDownload.SelectedIndex = 1;
					dlg.vUpload.SelectedIndex = 0;
					TestEnv.Get<Button>(dlg, "OK").PerformClick();
				});
				cc.Open("Project");
				// Setting DialogResult closes a dialog shown modally, so this both accepts the
				// choice and ends Open.
				TestEnv.OnDialog<Connection>(dlg => { dlg.connectBox.SelectedIndex = 1; dlg.DialogResult = DialogResult.OK; });
				cc.Open("Connection");
				TestEnv.OnDialog<DoReverse>(dlg =>
				{
					dlg.comboBox1.SelectedIndex = 1;
					dlg.comboBox3.SelectedIndex = 1;
					dlg.DialogResult = DialogResult.OK;
				});
				cc.Open("DO Reverse");

				// The second round only reads each dialog's preset selections and closes it
				// without OK.
				int[] project = null, reverse = null;
				int connection = -1;
				TestEnv.OnDialog<Project>(dlg =>
				{
					project = new[] { dlg.comboBox2.SelectedIndex, dlg.comboBox4.SelectedIndex, dlg.vDownload.SelectedIndex, dlg.vUpload.SelectedIndex };
					dlg.Close();
				});
				cc.Open("Project");
				TestEnv.OnDialog<Connection>(dlg => { connection = dlg.connectBox.SelectedIndex; dlg.Close(); });
				cc.Open("Connection");
				TestEnv.OnDialog<DoReverse>(dlg =>
				{
					reverse = new[] { dlg.comboBox1.SelectedIndex, dlg.comboBox2.SelectedIndex, dlg.comboBox3.SelectedIndex };
					dlg.Close();
				});
				cc.Open("DO Reverse");

				Assert.Equal(new[] { 1, 1, 1, 0 }, project);
				Assert.Equal(1, connection);
				// The middle 0 is comboBox2, which the first round never set, so it keeps its
				// default index.
				Assert.Equal(new[] { 1, 0, 1 }, reverse);
			}
		}

		[Fact]
		public void EachTileDisposesItsDialogOnceClosed()
		{
			using (ControlCenter cc = new ControlCenter())
				foreach (string key in new[] { "Project", "Connection", "Clock", "Serial Port", "DO Reverse" })
				{
					Form shown = null;
					// Matching on Form catches whichever dialog the tile shows, whatever its type.
					TestEnv.OnDialog<Form>(dlg => { shown = dlg; dlg.Close(); });
					cc.Open(key);
					// The key is the assertion message, so a failure names the tile.
					Assert.True(shown.IsDisposed, key);
				}
		}

		[Fact]
		public void ClockOkSetsTheClockAndTheFormats()
		{
			using (ControlCenter cc = new ControlCenter())
			{
				TestEnv.OnDialog<ClockForm>(dlg =>
				{
					TestEnv.Get<ComboBox>(dlg, "vDateFormat").Text = "yyyy-MM-dd";
					TestEnv.Get<ComboBox>(dlg, "vTimeFormat").Text = "HH:mm:ss";
					TestEnv.Get<DateTimePicker>(dlg, "DatePicker").Value = new System.DateTime(2024, 2, 29);
					// Only the time of day is taken from TimePicker: the logged value joins
					// DatePicker's 2024-02-29 with 14:05:09, and the year 2000 does not appear.
					TestEnv.Get<DateTimePicker>(dlg, "TimePicker").Value = new System.DateTime(2000, 1, 1, 14, 5, 9);
					TestEnv.Get<Button>(dlg, "OK").PerformClick();
				});
				cc.Open("Clock");
			}
			string log = TestEnv.Log();
			Assert.Contains("SetLocalTime 2024-02-29 14:05:09", log);
			Assert.Contains("SetLocaleInfoW 0x400 0x1f yyyy-MM-dd", log);
			Assert.Contains("SetLocaleInfoW 0x400 0x1003 HH:mm:ss", log);
			Assert.Equal("yyyy-MM-dd", GlobalFunc.DateFormat);
			Assert.Equal("HH:mm:ss", GlobalFunc.TimeFormat);
		}

		[Fact]
		public void SerialPortValuesAreReadBackAfterOk()
		{
			int[] v = new int[6];
			// Reads the values before the dialog runs, so the later check shows that OK changed
			// them.
			GlobalFunc.m_PrintCE.GetCOMPort(ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]);
			Assert.Equal(new[] { 4, 0, 0, 0, 0, 5120 }, v);
			using (ControlCenter cc = new ControlCenter())
			{
				TestEnv.OnDialog<SerialPortDlg>(dlg =>
				{
					TestEnv.Get<ComboBox>(dlg, "BaudRateBox").SelectedIndex = 5;
					TestEnv.Get<ComboBox>(dlg, "ParityBox").SelectedIndex = 1;
					TestEnv.Get<ComboBox>(dlg, "StopbitsBox").SelectedIndex = 2;
					TestEnv.Get<ComboBox>(dlg, "DatabitsBox").SelectedIndex = 1;
					TestEnv.Get<TextBox>(dlg, "PortBufferBox").Text = "51200";
					TestEnv.Get<Button>(dlg, "OkBtn").PerformClick();
				});
				cc.Open("Serial Port");
			}
			GlobalFunc.m_PrintCE.GetCOMPort(ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]);
			// The dialog's four indices 5, 1, 2 and 1 come back in order around a second value
			// that the dialog leaves at 0, followed by the buffer size.
			Assert.Equal(new[] { 5, 0, 1, 2, 1, 51200 }, v);
		}

		[Fact]
		public void EthernetOkWritesTheAdapterAndRebindsIt()
		{
			string linkage = @"HKEY_LOCAL_MACHINE\Comm\Tcpip\Linkage";
			// Keeps the current Bind so it can be put back after the test.
			object bind = Registry.GetValue(linkage, "Bind", new string[0]);
			// A single fake adapter in Bind makes the IP1 tile edit TESTNIC1's TcpIp key, which is
			// checked below.
			Registry.SetValue(linkage, "Bind", new[] { "TESTNIC1" }, RegistryValueKind.MultiString);
			string key = @"HKEY_LOCAL_MACHINE\Comm\TESTNIC1\Parms\TcpIp";
			using (ControlCenter cc = new ControlCenter())
			{
				Form keypad = null, ethernet = null;
				TestEnv.OnDialog<SetTextDlg>(dlg =>
				{
					keypad = dlg;
					dlg.Result = "10.1.2.3";
					dlg.DialogResult = DialogResult.OK;
				});
				TestEnv.OnDialog<EthernetForm>(dlg =>
				{
					ethernet = dlg;
					dlg.vType.SelectedIndex = 0;
					TestEnv.Press(TestEnv.Get<TextBox>(dlg, "vAddress"));
					TestEnv.Get<TextBox>(dlg, "vMask").Text = "255.255.0.0";
					TestEnv.Get<TextBox>(dlg, "vGateway").Text = "";
					TestEnv.Get<Button>(dlg, "OK").PerformClick();
				});
				cc.Open("IP1");
				Assert.True(keypad.IsDisposed && ethernet.IsDisposed);
			}
			// Bind is restored before the asserts, so a failing assert cannot leave the fake
			// adapter in place.
			Registry.SetValue(linkage, "Bind", bind, RegistryValueKind.MultiString);
			Assert.Equal(0, Registry.GetValue(key, "EnableDHCP", -1));
			Assert.Equal("10.1.2.3", Registry.GetValue(key, "IpAddress", ""));
			Assert.Equal("255.255.0.0", Registry.GetValue(key, "Subnetmask", ""));
			Assert.Contains("CreateFileW NDS0:", TestEnv.Log());
			// The log shows that the driver was opened and that the control call was given the
			// adapter's name.
			Assert.Contains("DeviceIoControl 0x17002e TESTNIC1", TestEnv.Log());
		}

		[Fact]
		public void ChosenLanguageIsStoredAndRecaptions()
		{
			using (ControlCenter cc = new ControlCenter())
			{
				// English is the table that CreateLanguage builds, and German is the file that
				// TestEnv wrote.
				Assert.Equal(new object[] { "English", "German" }, new System.Collections.ArrayList(cc.LangBox.Items).ToArray());
				cc.LangBox.SelectedIndex = 1;
				// The caption comes from German.txt's single entry.
				Assert.Equal("Kontrollzentrum", cc.Text);
				Assert.Equal(1, GlobalFunc.ReadSetting("Language", "Index", 0));
				cc.LangBox.SelectedIndex = 0;
				Assert.Equal("Control Center", cc.Text);
			}
		}
	}
}
