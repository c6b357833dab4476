/*
 * Prints the POP3 message count, then fetches the mailbox and prints each message's tag, folders
 * and raw text; arguments are user, password, server, port and a delete flag.
 */
using System;
using QuaviLor.Email.Core;
using QuaviLor.Email.Interop;

public class Example
{
	public static void Main(string[] Args)
	{
		Console.WriteLine(ReceiveMail.GetMessageCount(Args[0], Args[1], Args[2], Args[3]));
		// The user name is passed both as the ReceivedBy tag and as the login.
		MailFolder Inbox = ReceiveMail.RetrieveMail(Args[0], Args[0], Args[1], Args[2], Args[3], bool.Parse(Args[4]));
		if (Inbox == null)
		{
			return;
		}
		foreach (MailMessage Message in Inbox.Messages)
		{
			Console.WriteLine(Message.ReceivedBy + " " + string.Join(",", Message.Folders) + "\n" + Message.RawMessage);
		}
	}
}
