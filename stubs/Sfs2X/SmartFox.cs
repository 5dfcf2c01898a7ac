// Small working replacement for the SmartFox client (Sfs2X.SmartFox): one TCP connection to the game
// server stand-in (stubs/GameServer) speaking our own wire form (Sfs2X.Protocol.WireFormat). Events
// are queued on the socket's thread and dispatched by ProcessEvents on the caller's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using Sfs2X.Requests;

namespace Sfs2X
{
	public class SmartFox
	{
		readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
		readonly Queue<BaseEvent> events = new Queue<BaseEvent>();
		readonly object sendLock = new object();
		TcpClient client;
		StreamWriter writer;

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			EventListenerDelegate known;
			listeners.TryGetValue(eventType, out known);
			listeners[eventType] = known + listener;
		}

		public void RemoveEventListener(string eventType, EventListenerDelegate listener)
		{
			EventListenerDelegate known;
			if (listeners.TryGetValue(eventType, out known))
				listeners[eventType] = known - listener;
		}

		/// <summary>Starts connecting; CONNECTION {success, error} tells the outcome.</summary>
		public void Connect(string host, int port)
		{
			new Thread(() => Run(host, port)) { IsBackground = true }.Start();
		}

		void Run(string host, int port)
		{
			StreamReader reader;
			try
			{
				client = new TcpClient();
				client.Connect(host, port);
				NetworkStream stream = client.GetStream();
				reader = new StreamReader(stream, Encoding.UTF8);
				lock (sendLock) writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
			}
			catch (Exception e)
			{
				Raise(SFSEvent.CONNECTION, "success", false, "error", e.Message);
				return;
			}
			Raise(SFSEvent.CONNECTION, "success", true, "error", null);
			try
			{
				// Each line from the server is an event: "t" names it, the other keys are its Params.
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					SFSObject message = WireFormat.Read(line);
					Dictionary<string, object> args = new Dictionary<string, object>(message.values);
					args.Remove("t");
					Enqueue(new BaseEvent(message.GetUtfString("t"), args));
				}
			}
			catch (Exception)
			{
				// A closed or broken socket ends the connection like the server closing it.
			}
			lock (sendLock) writer = null;
			client.Close();
			Raise(SFSEvent.CONNECTION_LOST);
		}

		/// <summary>True while the connection is open.</summary>
		public bool IsConnected
		{
			get { lock (sendLock) return writer != null; }
		}

		public void Send(LoginRequest request)
		{
			Write(request.message);
		}

		public void Send(ExtensionRequest request)
		{
			Write(request.message);
		}

		/// <summary>The stand-in keeps UDP on the TCP connection: it answers with UDP_INIT {success}.</summary>
		public void InitUDP(string host, int port)
		{
			SFSObject message = new SFSObject();
			message.PutUtfString("t", "udpInit");
			if (!Write(message))
			{
				Raise(SFSEvent.UDP_INIT, "success", false);
			}
		}

		/// <summary>Drops the connection at once; CONNECTION_LOST follows.</summary>
		public void KillConnection()
		{
			if (client != null)
			{
				client.Close();
			}
		}

		/// <summary>Calls the listeners of every queued event, in order, on the caller's thread.</summary>
		public void ProcessEvents()
		{
			while (true)
			{
				BaseEvent evt;
				lock (events)
				{
					if (events.Count == 0)
					{
						return;
					}
					evt = events.Dequeue();
				}
				EventListenerDelegate listener;
				if (listeners.TryGetValue(evt.type, out listener) && listener != null)
				{
					listener(evt);
				}
			}
		}

		/// <summary>Sends one message; false when not connected (a send while disconnected is dropped).</summary>
		bool Write(SFSObject message)
		{
			lock (sendLock)
			{
				if (writer == null)
				{
					return false;
				}
				try
				{
					writer.WriteLine(WireFormat.Write(message));
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		void Raise(string type, params object[] namesAndValues)
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				args[(string)namesAndValues[i]] = namesAndValues[i + 1];
			}
			Enqueue(new BaseEvent(type, args));
		}

		void Enqueue(BaseEvent evt)
		{
			lock (events)
			{
				events.Enqueue(evt);
			}
		}
	}
}
