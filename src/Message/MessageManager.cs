using System;
using System.Collections.Generic;

namespace Message
{
	public delegate bool MessageHandler(BaseMessage msg);

	/// <summary>
	/// Hands each message to the handlers added for its type. It lives in the scene, so handlers go
	/// with it.
	/// </summary>
	public class MessageManager : SingletonMonoBehaviour<MessageManager>
	{
		readonly Dictionary<Type, MessageHandler> handlers = new Dictionary<Type, MessageHandler>();

		public void AddListener<T>(MessageHandler handler) where T : BaseMessage
		{
			handlers.TryGetValue(typeof(T), out MessageHandler current);
			handlers[typeof(T)] = current + handler;
		}

		public bool Send(BaseMessage msg)
		{
			return handlers.TryGetValue(msg.GetType(), out MessageHandler handler) && handler(msg);
		}
	}
}
