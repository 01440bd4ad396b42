using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Startup
{
	/// <summary>
	/// The panel's side of the ethernet download and upload. One connection carries one command
	/// and the answers, framed with BinaryWriter: a string is its 7-bit encoded length and its
	/// UTF-8 bytes, a file is its name, its length (Int64) and its bytes, a list of files is its
	/// count (Int32) and the files.
	/// "download": the panel answers "OK" or a refusal; after "OK" the PC sends the files, the
	/// panel loads them and answers how that went.
	/// "upload": the panel answers "OK" or a refusal; after "OK" it sends the files of RunPath.
	/// </summary>
	public class Transfer : IDisposable
	{
		public const string Accepted = "OK";
		private TcpListener m_Listener;

		public int Port
		{
			get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
		}

		public void Start(int port)
		{
			m_Listener = new TcpListener(IPAddress.Any, port);
			m_Listener.Start();
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Dispose()
		{
			if (m_Listener != null)
				m_Listener.Stop();
		}

		private void Listen()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_Listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;	// stopped
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				using (client)
				using (NetworkStream stream = client.GetStream())
				{
					try
					{
						Serve(new BinaryReader(stream), new BinaryWriter(stream));
					}
					catch (IOException)
					{
						// The PC side went away.
					}
				}
			}
		}

		private void Serve(BinaryReader reader, BinaryWriter writer)
		{
			string command = reader.ReadString();
			ProjectUpload dlg = GlobalFunc.UploadDlg;
			if (command == "download")
			{
				if (ControlCenter.Read("Download", 0) != 0)
					writer.Write("Download refused: Download is disabled on the panel");
				else if (dlg == null || !dlg.Loading)
					writer.Write("Download refused: the panel is not waiting for a load from ethernet");
				else
				{
					writer.Write(Accepted);
					writer.Write(Download(reader, dlg));
				}
			}
			else if (command == "upload")
			{
				if (ControlCenter.Read("Upload", 0) != 0)
					writer.Write("Upload refused: Upload is disabled on the panel");
				else
				{
					writer.Write(Accepted);
					SendFiles(writer, Directory.GetFiles(GlobalFunc.RunPath));
				}
			}
			else
				writer.Write("Unknown command: " + command);
		}

		/// <summary>
		/// Receives the project into a folder of its own, then loads it as from the disk.
		/// </summary>
		private string Download(BinaryReader reader, ProjectUpload dlg)
		{
			string folder = Path.Combine(Path.GetTempPath(), "PanelDownload");
			GlobalFunc.DeleteFolder(folder);
			dlg.Invoke((MethodInvoker)delegate { dlg.Title.Text = LangFuncs.GetString("Downloading"); });
			int count = ReceiveFiles(reader, folder, delegate(string name)
			{
				dlg.Invoke((MethodInvoker)delegate { dlg.txtDisplay.Text = name; dlg.Refresh(); });
			});
			bool loaded = false;
			dlg.Invoke((MethodInvoker)delegate { loaded = dlg.LoadProject(folder); });
			GlobalFunc.DeleteFolder(folder);
			return loaded ? "Loaded " + count + " files" : "Load failed";
		}

		public static void SendFiles(BinaryWriter writer, string[] files)
		{
			writer.Write(files.Length);
			foreach (string file in files)
			{
				byte[] data = File.ReadAllBytes(file);
				writer.Write(Path.GetFileName(file));
				writer.Write((long)data.Length);
				writer.Write(data);
			}
			writer.Flush();
		}

		/// <summary>
		/// Receives a list of files into folder, which is created, and returns their count. A
		/// name is taken without any folder part.
		/// </summary>
		public static int ReceiveFiles(BinaryReader reader, string folder, Action<string> received)
		{
			Directory.CreateDirectory(folder);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string name = Path.GetFileName(reader.ReadString());
				byte[] data = reader.ReadBytes((int)reader.ReadInt64());
				File.WriteAllBytes(Path.Combine(folder, name), data);
				if (received != null)
					received(name);
			}
			return count;
		}
	}
}
