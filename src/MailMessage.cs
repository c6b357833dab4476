/*
 * Holds one message's raw text, its ReceivedBy tag and the names of folders it belongs to.
 */
using System.Collections.Generic;

namespace QuaviLor.Email.Core
{
	public class MailMessage
	{
		public string RawMessage;
		public string ReceivedBy;
		public List<string> Folders = new List<string>();

		public MailMessage(string RawMessage)
		{
			this.RawMessage = RawMessage;
		}

		public void AddFolder(string Folder)
		{
			Folders.Add(Folder);
		}
	}
}
