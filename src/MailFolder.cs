/*
 * Holds retrieved messages in the order they are added.
 */
using System.Collections.Generic;

namespace QuaviLor.Email.Core
{
	public class MailFolder
	{
		public List<MailMessage> Messages = new List<MailMessage>();

		public void AddMailMessage(MailMessage Message)
		{
			Messages.Add(Message);
		}
	}
}
