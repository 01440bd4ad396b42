/*
 * Runs the Project dialog's Load, Save and Clear against temporary disk and run folders. Each test
 * sets RunPath to a fresh folder that holds old.txt, and sets Connection to 0, the setting under
 * which Load here reads from RemoveableDisk. A Load shows a ProjectUpload dialog, which the tests
 * watch through OnDialog. Afterwards they check what was replaced, kept or emptied on disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Startup.Tests
{
	/// <summary>
	/// The Project dialog's Load, Save and Clear, with the disk and RunPath in temporary folders.
	/// </summary>
	public class ProjectTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own folders.
		/// </summary>
		private readonly string Disk = TestEnv.NewDir("disk");
		private readonly string Run = TestEnv.NewDir("run");

		public ProjectTests()
		{
			GlobalFunc.RunPath = Run;
			GlobalFunc.WriteSetting("ControlCenter", "Connection", "0");
			// old.txt shows whether a Load replaced the project or left it alone.
			File.WriteAllText(Path.Combine(Run, "old.txt"), "old");
		}

		[Fact]
		public void LoadFromDiskReplacesTheProjectUnpacksRegistersAndRuns()
		{
			string panel = Directory.CreateDirectory(Path.Combine(Disk, "Panel")).FullName;
			// The marker is a file beside Run and named after it, so each test's marker is
			// distinct.
			string marker = Path.Combine(Run, "..", Path.GetFileName(Run) + ".ran");
			TestEnv.WriteProject(Path.Combine(panel, "Panel.exe"), marker);
			TestEnv.WritePak(Path.Combine(panel, "Data.pak"), "Font1.ttf", "Driver1.dll");
			TestEnv.WritePak(Path.Combine(panel, "CE.pak"), "ce.txt");
			TestEnv.WritePak(Path.Combine(panel, "Recipe.pak"), "r.csv");
			// LoadAction 1 makes Load also start the project, as the final assert checks.
			GlobalFunc.WriteSetting("ControlCenter", "LoadAction", "1");
			DialogResult result = DialogResult.None;
			using (ControlCenter cc = new ControlCenter())
			{
				cc.RemoveableDisk = Disk;
				// Records how the upload dialog ended, since it closes by itself.
				TestEnv.OnDialog<ProjectUpload>(dlg => dlg.FormClosed += delegate { result = dlg.DialogResult; });
				TestEnv.OpenProject(cc, 1);
			}

			Assert.Equal(DialogResult.OK, result);
			Assert.False(File.Exists(Path.Combine(Run, "old.txt")));
			// The expected layout is: Data.pak is kept and its entries go into Data, CE.pak's
			// entries go straight into Run, and Recipe.pak's entries go into Recipe.
			Assert.True(File.Exists(Path.Combine(Run, "Data.pak")));
			Assert.True(File.Exists(Path.Combine(Run, "Data", "Font1.ttf")));
			Assert.True(File.Exists(Path.Combine(Run, "ce.txt")));
			Assert.True(File.Exists(Path.Combine(Run, "Recipe", "r.csv")));
			string log = TestEnv.Log();
			// The font is registered from its new place under Run, and the driver DLL is
			// registered.
			Assert.Contains("AddFontResourceW " + Run, log);
			Assert.Contains("Font1.ttf", log);
			Assert.Contains("Driver1.dll", log);
			Assert.Matches("DllRegisterServer .*Driver1.dll", log);
			Assert.True(TestEnv.WaitFor(marker), "Load and Run started the project");
		}

		[Fact]
		public void LoadFromDiskWithoutProjectSaysSoAndKeepsTheOldProject()
		{
			string shown = null;
			using (ControlCenter cc = new ControlCenter())
			{
				cc.RemoveableDisk = Disk;
				TestEnv.OnDialog<ProjectUpload>(dlg =>
				{
					shown = dlg.txtDisplay.Text;
					TestEnv.Get<Button>(dlg, "button1").PerformClick();
				}, dlg => dlg.txtDisplay.Text != LangFuncs.GetString("Waiting"));
				TestEnv.OpenProject(cc, 1);
			}
			Assert.Equal("No project found", shown);
			Assert.True(File.Exists(Path.Combine(Run, "old.txt")));
		}

		[Fact]
		public void LoadWaitingForAMissingDiskCanBeCancelled()
		{
			bool cancelled = false;
			using (ControlCenter cc = new ControlCenter())
			{
				// A disk folder that does not exist keeps the dialog waiting. The handler runs
				// once the cancel button becomes visible.
				cc.RemoveableDisk = Path.Combine(Disk, "absent");
				TestEnv.OnDialog<ProjectUpload>(dlg =>
				{
					cancelled = true;
					TestEnv.Get<Button>(dlg, "button1").PerformClick();
				}, dlg => TestEnv.Get<Button>(dlg, "button1").Visible);
				TestEnv.OpenProject(cc, 1);
			}
			Assert.True(cancelled, "Cancel was offered while the disk was awaited");
			Assert.True(File.Exists(Path.Combine(Run, "old.txt")));
		}

		[Fact]
		public void SaveReplacesTheDisksProjectAndClearEmptiesRunPath()
		{
			string panel = Directory.CreateDirectory(Path.Combine(Disk, "Panel")).FullName;
			File.WriteAllText(Path.Combine(panel, "stale.txt"), "stale");
			using (ControlCenter cc = new ControlCenter())
			{
				cc.RemoveableDisk = Disk;
				TestEnv.OpenProject(cc, 2);
				// After Save, the disk's Panel folder holds only Run's files, and stale.txt is
				// gone.
				Assert.Equal(new[] { "old.txt" }, Directory.GetFiles(panel).Select(Path.GetFileName));
				TestEnv.OpenProject(cc, 3);
			}
			// Clear keeps the Run folder but leaves nothing in it.
			Assert.True(Directory.Exists(Run));
			Assert.Empty(Directory.GetFileSystemEntries(Run));
		}
	}
}
