/*
 * Tests ethernet transfers between a Transfer listener and PcTransfer.Program.Run, which plays the
 * PC side and returns its result as a sentence. Each test gets fresh PC and run folders, with
 * Download and Upload both set to 0, which allows them. The tests then flip a setting to 1 to see
 * the refusal. A download is accepted only while a Load dialog is waiting.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Startup.Tests
{
	/// <summary>
	/// The ethernet download and upload over 127.0.0.1, with the PC side's stand-in.
	/// </summary>
	public class TransferTests
	{
		private readonly string Pc = TestEnv.NewDir("pc");
		private readonly string Run = TestEnv.NewDir("run");

		public TransferTests()
		{
			GlobalFunc.RunPath = Run;
			GlobalFunc.WriteSetting("ControlCenter", "Download", "0");
			GlobalFunc.WriteSetting("ControlCenter", "Upload", "0");
		}

		[Fact]
		public void DownloadWhileTheLoadDialogWaitsLoadsAndRunsTheProject()
		{
			File.WriteAllText(Path.Combine(Run, "old.txt"), "old");
			string marker = Path.Combine(Pc, "ran");
			TestEnv.WriteProject(Path.Combine(Pc, "Panel.exe"), marker);
			TestEnv.WritePak(Path.Combine(Pc, "Data.pak"), "Font2.ttf");
			GlobalFunc.WriteSetting("ControlCenter", "Connection", "1");
			GlobalFunc.WriteSetting("ControlCenter", "LoadAction", "1");
			string answer = null, title = null;
			using (Transfer transfer = new Transfer())
			using (ControlCenter cc = new ControlCenter())
			{
				// The PC side connects to whatever port transfer.Port reports.
				transfer.Start(0);
				// The PC side needs its own thread because OpenProject blocks this one inside the
				// modal dialog. It is started only once the dialog reports Loading.
				Thread pc = new Thread(() => answer = PcTransfer.Program.Run("download", "127.0.0.1", transfer.Port, Pc));
				TestEnv.OnDialog<ProjectUpload>(dlg =>
				{
					dlg.FormClosing += delegate { title = dlg.Title.Text; };
					pc.Start();
				}, dlg => dlg.Loading);
				TestEnv.OpenProject(cc, 1);
				pc.Join();
			}
			// The two files are Panel.exe and Data.pak.
			Assert.Equal("Loaded 2 files", answer);
			Assert.Equal("Downloading", title);
			Assert.False(File.Exists(Path.Combine(Run, "old.txt")));
			Assert.True(File.Exists(Path.Combine(Run, "Data", "Font2.ttf")));
			Assert.Contains("Font2.ttf", TestEnv.Log());
			Assert.True(TestEnv.WaitFor(marker), "Load and Run started the project");
		}

		[Fact]
		public void DownloadIsRefusedWhenDisabledOrNotWaiting()
		{
			File.WriteAllText(Path.Combine(Pc, "Panel.exe"), "new");
			using (Transfer transfer = new Transfer())
			{
				transfer.Start(0);
				// With Download allowed, the first refusal is for the missing Load dialog. Setting
				// Download to 1 changes the reason to disabled.
				Assert.Equal("Download refused: the panel is not waiting for a load from ethernet", PcTransfer.Program.Run("download", "127.0.0.1", transfer.Port, Pc));
				GlobalFunc.WriteSetting("ControlCenter", "Download", "1");
				Assert.Equal("Download refused: Download is disabled on the panel", PcTransfer.Program.Run("download", "127.0.0.1", transfer.Port, Pc));
			}
			// Neither refused attempt put anything in Run.
			Assert.Empty(Directory.GetFiles(Run));
		}

		[Fact]
		public void UploadSendsTheProjectOnlyWhileEnabled()
		{
			File.WriteAllText(Path.Combine(Run, "Panel.exe"), "project");
			File.WriteAllText(Path.Combine(Run, "Data.pak"), "data");
			string into = Path.Combine(Pc, "up");
			using (Transfer transfer = new Transfer())
			{
				transfer.Start(0);
				// With Upload at 0, both of Run's files are copied into the new "up" folder.
				Assert.Equal("Uploaded 2 files into " + into, PcTransfer.Program.Run("upload", "127.0.0.1", transfer.Port, into));
				GlobalFunc.WriteSetting("ControlCenter", "Upload", "1");
				Assert.Equal("Upload refused: Upload is disabled on the panel", PcTransfer.Program.Run("upload", "127.0.0.1", transfer.Port, Pc));
			}
			Assert.Equal("project", File.ReadAllText(Path.Combine(into, "Panel.exe")));
			Assert.Equal("data", File.ReadAllText(Path.Combine(into, "Data.pak")));
		}
	}
}
