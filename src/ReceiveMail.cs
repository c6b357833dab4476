/*
 * Wraps a POP3 client in static helpers that connect, authenticate, then either count the waiting
 * messages or download each one into a new folder. Both helpers parse the port string with
 * Convert.ToInt32 and treat a connect or authentication exception as failure: the count returns
 * -1, while retrieval shows a dialog and returns null.
 */
using System;
using System.Windows.Forms;
using QuaviLor.Email.Core;
using QuaviLor.Email.Pop3;

namespace QuaviLor.Email.Interop
{
	public delegate void AfterRetrieveHandler();
	

	public class ReceiveMail
	{
		
		// Gets the number of messages that are waiting for a given user.

		public static int GetMessageCount(string Username, string Password, string Server, string Port)
		{
			POPClient POP3 = new POPClient();
			
			try
			{
				// A non-numeric port throws inside this try, so it also yields -1.
				POP3.Connect(Server, Convert.ToInt32(Port));
				POP3.Authenticate(Username, Password);
			}
			catch (Exception)
			{
				return -1;
			}
			int messageCount = POP3.GetMessageCount();
			POP3.Disconnect();

			return messageCount;
		}

		// Retrieves all available mail
		// Parameter: DeleteOnReceive determines if mail should be deleted from server

		public static MailFolder RetrieveMail(string AcctName, string Username, string Password, string Host, string Port, bool DeleteOnReceive)
		{
				
			POPClient POP3 = new POPClient();

			try
			{
				POP3.Connect(Host, Convert.ToInt32(Port));
                           }
			catch (Exception)
			{
				MessageBox.Show("An error occurred connecting to the mail server. Apex cannot download your mail on " + AcctName + ".",
				"Connection Error", 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
				return null;
			}

			try
			{
				POP3.Authenticate(Username, Password);
			}
			catch (Exception)
			{
				MessageBox.Show("An error occurred authenticating you to the mail server. Check that your username and password for " + AcctName + " are spelled properly.",
				"Authentication Error", 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
				return null;
			}
			
			int messageNumber;
			MailMessage message;
			MailFolder inbox = new MailFolder();

			int messageCount = POP3.GetMessageCount();
			// POP3 message numbers start at 1, so with 3 waiting the loop fetches 1, 2 and 3.
			for (messageNumber = 1; messageNumber <= messageCount; messageNumber++)
			{
				message = POP3.GetMessage(messageNumber);
				if (message != null)
				{
					// Each kept message is tagged with the Inbox folder and the account it came
					// from.
					message.AddFolder("Inbox");
					message.ReceivedBy = AcctName;
					inbox.AddMailMessage(message);
					if(DeleteOnReceive) POP3.DeleteMessage(messageNumber);
				}
				else
				{
					// A null message is reported and skipped, so the folder can hold fewer
					// messages than messageCount.
					MessageBox.Show("Message number " + messageNumber + " was not delivered by the POP3 server because it has no content.",
					"Message delivery failed", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				}
			}
            
            
			POP3.Disconnect();
			
            return inbox;
		}

	}
}
