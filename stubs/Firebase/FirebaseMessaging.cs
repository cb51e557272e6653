// Stand-in for Firebase Messaging: no messages arrive by themselves; a host or test raises them.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
		public bool NotificationOpened { get; set; }
	}

	public sealed class MessageReceivedEventArgs : EventArgs
	{
		public MessageReceivedEventArgs(FirebaseMessage message)
		{
			Message = message;
		}

		public FirebaseMessage Message { get; private set; }
	}

	public sealed class TokenReceivedEventArgs : EventArgs
	{
		public TokenReceivedEventArgs(string token)
		{
			Token = token;
		}

		public string Token { get; private set; }
	}

	public static class FirebaseMessaging
	{
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

		/// <summary>Host-side: a push message arrives (or is opened, with NotificationOpened set).</summary>
		public static void RaiseMessageReceived(FirebaseMessage message)
		{
			if (MessageReceived != null)
				MessageReceived(null, new MessageReceivedEventArgs(message));
		}

		/// <summary>Host-side: the service hands out a registration token.</summary>
		public static void RaiseTokenReceived(string token)
		{
			if (TokenReceived != null)
				TokenReceived(null, new TokenReceivedEventArgs(token));
		}
	}
}
