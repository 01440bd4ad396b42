using System;
using System.CodeDom.Compiler;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Startup;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Startup.Tests
{
	/// <summary>
	/// One settings file, coredll log and language folder for the whole run, in a temporary folder.
	/// </summary>
	public static class TestEnv
	{
		public static readonly string Root = Path.Combine(Path.GetTempPath(), "startup-tests-" + Guid.NewGuid().ToString("N"));
		public static readonly string CoreDllLog = Path.Combine(Root, "coredll.log");
		public static readonly string LangDir = Path.Combine(Root, "Language");

		static TestEnv()
		{
			Directory.CreateDirectory(LangDir);
			File.WriteAllText(Path.Combine(LangDir, "German.txt"), "[Control Center]\r\nString=Kontrollzentrum\r\n");
			Environment.SetEnvironmentVariable("COREDLL_LOG", CoreDllLog);
			GlobalFunc.SettingsFile = Path.Combine(Root, "Startup.ini");
			LangFuncs.CreateLanguage(LangDir, ControlCenter.ExtTerms, 1);
			LangFuncs.SetLanguage(0);
		}

		public static void Init() { }

		public static string Log()
		{
			return File.Exists(CoreDllLog) ? File.ReadAllText(CoreDllLog) : "";
		}

		/// <summary>
		/// Once a dialog of type T shows (and is ready), runs act on it. act closes it; a dialog
		/// still open after 20 s is closed, so a broken job fails its test instead of hanging.
		/// </summary>
		public static void OnDialog<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			Timer deadline = new Timer();
			deadline.Interval = 20000;
			deadline.Tick += delegate
			{
				deadline.Stop();
				timer.Stop();
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					if (form is T)
						form.Close();
			};
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible && (ready == null || ready((T)form)))
					{
						timer.Stop();
						form.FormClosed += delegate { deadline.Stop(); };
						act((T)form);
						return;
					}
				}
			};
			timer.Start();
			deadline.Start();
		}

		/// <summary>
		/// A new folder under Root.
		/// </summary>
		public static string NewDir(string name)
		{
			string dir = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// A stand-in for the user's project: a small program that writes its marker file when it
		/// runs.
		/// </summary>
		public static void WriteProject(string exe, string marker)
		{
			CompilerParameters options = new CompilerParameters();
			options.GenerateExecutable = true;
			options.OutputAssembly = exe;
			CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options,
				"class Panel { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"ran\"); } }");
			Assert.Empty(results.Errors);
		}

		public static void WritePak(string pak, params string[] entries)
		{
			using (ZipArchive zip = ZipFile.Open(pak, ZipArchiveMode.Create))
				foreach (string entry in entries)
					using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
						writer.Write(entry);
		}

		public static bool WaitFor(string file)
		{
			for (int i = 0; i < 100 && !File.Exists(file); i++)
				System.Threading.Thread.Sleep(50);
			return File.Exists(file);
		}

		/// <summary>
		/// Closes the Project dialog as its Load (1), Save (2) or Clear (3) button does.
		/// </summary>
		public static void OpenProject(ControlCenter cc, int function)
		{
			OnDialog<Project>(dlg => { dlg.Function = function; dlg.Close(); });
			cc.Open("Project");
		}

		public static T Get<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls[name];
		}

		public static void Press(Control button)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { e });
		}
	}
}
