/*
 * Integration tests against a local POP3 server on port 1110, each using a fresh GUID user so
 * mailboxes never collide. They check counting, the -1 result on a wrong password, message order,
 * tagging, dotted lines and deletion.
 */
using System;
using System.IO;
using QuaviLor.Email.Core;
using QuaviLor.Email.Interop;
using Xunit;

public class ReceiveMailTests
{
	private static int Count(string User, string Password)
	{
		return ReceiveMail.GetMessageCount(User, Password, "127.0.0.1", "1110");
	}

	// The mail comes after a first login, at which Dovecot makes the maildir as its own user.
	private static string UserWithTwoMessages()
	{
		string User = Guid.NewGuid().ToString();
		// This first login makes the server create the user's maildir, which must exist before
		// files go into its new folder.
		Assert.Equal(0, Count(User, "secret"));
		File.WriteAllText("/tmp/pop3-" + User + "/new/1", "Subject: one\n\nFirst\n");
		// A body line starting with a dot checks that the dot survives unstuffing.
		File.WriteAllText("/tmp/pop3-" + User + "/new/2", "Subject: two\n\n.dotted line\n");
		return User;
	}

	[Fact]
	public void GetMessageCountCountsMailAndFailsOnWrongPassword()
	{
		string User = UserWithTwoMessages();
		Assert.Equal(2, Count(User, "secret"));
		Assert.Equal(-1, Count(User, "wrong"));
	}

	[Fact]
	public void RetrieveMailTagsMessagesInOrderAndDeletesOnRequest()
	{
		string User = UserWithTwoMessages();
		MailFolder Inbox = ReceiveMail.RetrieveMail("Work", User, "secret", "127.0.0.1", "1110", false);
		Assert.Equal(2, Inbox.Messages.Count);
		Assert.Contains("\n.dotted line", Inbox.Messages[1].RawMessage);
		foreach (MailMessage Message in Inbox.Messages)
		{
			Assert.Equal("Work", Message.ReceivedBy);
			Assert.Contains("Inbox", Message.Folders);
		}
		// Retrieving without the delete flag leaves both messages on the server.
		Assert.Equal(2, Count(User, "secret"));
		ReceiveMail.RetrieveMail("Work", User, "secret", "127.0.0.1", "1110", true);
		Assert.Equal(0, Count(User, "secret"));
	}
}
