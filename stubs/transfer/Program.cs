// Stand-in for the PC design software's side of the ethernet download and upload. It speaks
// the panel's framing (Startup.Transfer) and prints what the panel answered:
//   transfer download <host> <port> <folder>   sends the folder's files as the project
//   transfer upload <host> <port> <folder>     receives the panel's project into the folder
using System;
using System.IO;
using System.Net.Sockets;
using Startup;

namespace PcTransfer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 4 || (args[0] != "download" && args[0] != "upload"))
			{
				Console.Error.WriteLine("usage: transfer download|upload <host> <port> <folder>");
				return 2;
			}
			Console.WriteLine(Run(args[0], args[1], int.Parse(args[2]), args[3]));
			return 0;
		}

		public static string Run(string command, string host, int port, string folder)
		{
			using (TcpClient client = new TcpClient(host, port))
			using (NetworkStream stream = client.GetStream())
			{
				BinaryReader reader = new BinaryReader(stream);
				BinaryWriter writer = new BinaryWriter(stream);
				writer.Write(command);
				writer.Flush();
				string answer = reader.ReadString();
				if (answer != Transfer.Accepted)
					return answer;
				if (command == "download")
				{
					Transfer.SendFiles(writer, Directory.GetFiles(folder));
					return reader.ReadString();
				}
				return "Uploaded " + Transfer.ReceiveFiles(reader, folder, null) + " files into " + folder;
			}
		}
	}
}
