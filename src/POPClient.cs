/*
 * Speaks POP3 over one TCP connection: Connect reads the greeting, Authenticate logs in, then
 * commands count, fetch or mark messages for deletion until Disconnect sends QUIT. Each command
 * goes through SendCommand, which writes one CRLF-terminated line and reads one reply line,
 * throwing IOException unless it starts with +OK. Connect must run first, since it creates the
 * reader and writer.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using QuaviLor.Email.Core;

namespace QuaviLor.Email.Pop3
{
	public class POPClient
	{
		private TcpClient Client;
		private StreamReader Reader;
		private StreamWriter Writer;

		public void Connect(string Server, int Port)
		{
			Client = new TcpClient(Server, Port);
			Reader = new StreamReader(Client.GetStream());
			Writer = new StreamWriter(Client.GetStream());
			Reader.ReadLine();
		}

		public void Authenticate(string Username, string Password)
		{
			SendCommand("USER " + Username);
			SendCommand("PASS " + Password);
		}

		public int GetMessageCount()
		{
			// STAT replies like "+OK 2 320", so token 1 is the message count, here 2.
			return int.Parse(SendCommand("STAT").Split(' ')[1]);
		}

		public MailMessage GetMessage(int Number)
		{
			SendCommand("RETR " + Number);
			StringBuilder Text = new StringBuilder();
			string Line;
			while ((Line = Reader.ReadLine()) != ".")
			{
				// Removes the dot the server adds before lines that begin with one, so "..x"
				// becomes ".x".
				Text.Append(Line.StartsWith(".") ? Line.Substring(1) : Line).Append("\r\n");
			}
			string RawMessage = Text.ToString();
			return string.IsNullOrWhiteSpace(RawMessage) ? null : new MailMessage(RawMessage);
		}

		public void DeleteMessage(int Number)
		{
			SendCommand("DELE " + Number);
		}

		public void Disconnect()
		{
			SendCommand("QUIT");
			Client.Close();
		}

		private string SendCommand(string Command)
		{
			Writer.Write(Command + "\r\n");
			Writer.Flush();
			string Reply = Reader.ReadLine();
			if (Reply == null || !Reply.StartsWith("+OK"))
			{
				throw new IOException(Reply);
			}
			return Reply;
		}
	}
}
