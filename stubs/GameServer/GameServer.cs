// Stand-in for the game's server, which is not part of this project and is not rebuilt. It is
// written from the client's callers (StormAPI, LoginController, ChangeEventController and the
// request and response messages): a small HTTP server on this machine that decodes each request
// (POST to the API URL with "?messageType=<full class name>" and the message's protobuf bytes) with
// the game's own message classes and answers with a ResponseMessage as the client reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace GameServerStandIn
{
	/// <summary>
	/// Serves one player and the content of a data folder (see GameData):
	/// - login: a new session token, the GameContextMessage and every model of the data folder;
	/// - change events on any request (applyChanges, or piggybacked on a blocking call): applied in
	///   version order and acknowledged through the game context's changeEventVersion; a version
	///   already applied is skipped; a gap is a logical error;
	/// - a logical error is answered with callResult.error.errorType 2 (CallResultError) and the
	///   game context, so the client can resynchronise; refused change events also set
	///   clearLocalData and resend the models;
	/// - any other call: a plain success.
	/// </summary>
	public class GameServer : IDisposable
	{
		public const string DefaultUrl = "http://127.0.0.1:8642/api";

		/// <summary>
		/// The data folder shipped beside the program.
		/// </summary>
		public static string DefaultDataFolder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
		}

		/// <summary>
		/// A change event the server has applied.
		/// </summary>
		public class ReceivedChangeEvent
		{
			public uint version;
			public string messageType;
			public IChangeEvent message;
		}

		public readonly string Url;
		public readonly string DataFolder;

		public GameData Data { get; private set; }
		public string SessionToken { get; private set; }

		/// <summary>
		/// The methods called, in order of arrival.
		/// </summary>
		public readonly List<string> Calls = new List<string>();

		/// <summary>
		/// The change events applied for the player, in version order.
		/// </summary>
		public readonly List<ReceivedChangeEvent> ChangeEvents = new List<ReceivedChangeEvent>();

		/// <summary>
		/// When set, the next request carrying change events is refused with this logical error.
		/// </summary>
		public string RejectNextChangeEvents;

		/// <summary>
		/// Receives one line per request; prints to the console unless replaced.
		/// </summary>
		public Action<string> Log = line => Console.WriteLine("[GameServer] " + line);

		private readonly object _lock = new object();
		private HttpListener _listener;
		private Thread _thread;

		public GameServer(string url = DefaultUrl, string dataFolder = null)
		{
			Url = url;
			DataFolder = dataFolder ?? DefaultDataFolder;
		}

		public bool IsRunning
		{
			get { return _listener != null && _listener.IsListening; }
		}

		/// <summary>
		/// Loads the data folder on the first start and listens on the URL's host and port. A
		/// restarted server keeps its player.
		/// </summary>
		public void Start()
		{
			if (IsRunning) {
				return;
			}
			if (Data == null) {
				Data = GameData.Load(DataFolder);
			}

			Uri uri = new Uri(Url);
			_listener = new HttpListener();
			_listener.Prefixes.Add(uri.Scheme + "://" + uri.Host + ":" + uri.Port + "/");
			_listener.Start();
			_thread = new Thread(Listen);
			_thread.IsBackground = true;
			_thread.Start(_listener);
			Log("listening on " + Url + ", " + Data.Models.Count + " models, change event version " + Data.ChangeEventVersion);
		}

		public void Stop()
		{
			if (_listener != null) {
				HttpListener listener = _listener;
				_listener = null;
				listener.Close();
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void Listen(object state)
		{
			HttpListener listener = (HttpListener)state;
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				}
				catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem(Handle, context);
			}
		}

		private void Handle(object state)
		{
			HttpListenerContext context = (HttpListenerContext)state;
			try {
				byte[] body;
				using (var buffer = new MemoryStream()) {
					context.Request.InputStream.CopyTo(buffer);
					body = buffer.ToArray();
				}

				ResponseMessage response;
				lock (_lock) {
					try {
						response = Answer(context.Request.QueryString["messageType"], body);
					}
					catch (Exception e) {
						Log("error: " + e);
						response = LogicalError(e.Message);
					}
				}

				byte[] reply = response.Serialize();
				context.Response.StatusCode = 200;
				context.Response.ContentType = "application/x-protobuf";
				context.Response.ContentLength64 = reply.Length;
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.OutputStream.Close();
			}
			catch (Exception e) {
				Log("could not answer: " + e.Message);
				context.Response.Abort();
			}
		}

		private ResponseMessage Answer(string messageType, byte[] body)
		{
			Type type = messageType == null ? null : typeof(ProtobufMessage).Assembly.GetType(messageType);
			if (type == null || !typeof(IAPIRequest).IsAssignableFrom(type)) {
				Log("unknown message type " + messageType);
				return LogicalError("Unknown message type " + messageType);
			}

			IAPIRequest request = (IAPIRequest)Activator.CreateInstance(type);
			request.Deserialize(body);
			RequestMessage header = request.RequestMessage;
			string method = header.method;
			Calls.Add(method);

			if (method != "login" && SessionToken != null && header.st != SessionToken) {
				Log(method + ": session token " + (header.st ?? "(none)") + " is not the current one");
			}

			bool carriesEvents = header.changeEvents != null && header.changeEvents.Length > 0;
			if (carriesEvents) {
				string error = ApplyChangeEvents(method, header.changeEvents);
				if (error != null) {
					// The client's data no longer matches the player's: it is told to drop it and
					// gets the player's models again.
					Log(method + ": refused: " + error);
					ResponseMessage refusal = LogicalError(error);
					refusal.callResult.clearLocalData = true;
					AddModels(refusal);
					return refusal;
				}
			}

			ResponseMessage response = Success();
			if (method == "login") {
				SessionToken = Guid.NewGuid().ToString("N");
				response.callResult.session = new SessionMessage();
				response.callResult.session.token = SessionToken;
				response.gameContext = GameContextBytes();
				AddModels(response);
				Log("login: session " + SessionToken + ", " + response.modelKeys.Length + " models, change event version " + Data.ChangeEventVersion);
			}
			else {
				if (carriesEvents || method == "applyChanges") {
					response.gameContext = GameContextBytes();
				}
				Log(method + ": ok" + (carriesEvents ? ", change event version " + Data.ChangeEventVersion : ""));
			}
			return response;
		}

		/// <summary>
		/// Every model of the data folder, each as a SelfDescribingProtobufMessage.
		/// </summary>
		private void AddModels(ResponseMessage response)
		{
			var keys = new List<string>();
			var values = new List<byte[]>();
			foreach (KeyValuePair<string, ProtobufMessage> model in Data.Models) {
				keys.Add(model.Key);
				values.Add(new SelfDescribingProtobufMessage(model.Value).Serialize());
			}
			response.modelKeys = keys.ToArray();
			response.modelValues = values.ToArray();
		}

		/// <summary>
		/// Applies the events in order. Null if all were applied (or had been already), else the
		/// logical error.
		/// </summary>
		private string ApplyChangeEvents(string method, SelfDescribingProtobufMessage[] changeEvents)
		{
			if (RejectNextChangeEvents != null) {
				string reason = RejectNextChangeEvents;
				RejectNextChangeEvents = null;
				return reason;
			}

			foreach (SelfDescribingProtobufMessage wrapped in changeEvents) {
				IChangeEvent changeEvent = (IChangeEvent)wrapped.GetMessage();
				uint version = changeEvent.ChangeEventMessage.version;
				if (version <= Data.ChangeEventVersion) {
					Log(method + ": change event v" + version + " " + wrapped.messageType + " was already applied");
					continue;
				}
				if (version != Data.ChangeEventVersion + 1) {
					return "Change event v" + version + " does not follow v" + Data.ChangeEventVersion;
				}
				ChangeEvents.Add(new ReceivedChangeEvent { version = version, messageType = wrapped.messageType, message = changeEvent });
				Data.ChangeEventVersion = version;
				Log(method + ": change event v" + version + " " + wrapped.messageType);
			}
			return null;
		}

		private byte[] GameContextBytes()
		{
			var gameContext = new GameContextMessage();
			gameContext.SystemDataVersion = Data.SystemDataVersion;
			gameContext.SystemDataPatchId = Data.SystemDataPatchId;
			gameContext.ChangeEventVersion = Data.ChangeEventVersion;
			gameContext.contentCdnVersion = Data.ContentCdnVersion;
			gameContext.cdnVersion = Data.CdnVersion;
			return gameContext.Serialize();
		}

		private ResponseMessage Success()
		{
			var response = new ResponseMessage();
			response.callResult.success = true;
			response.callResult.serverTime = (int)TimeUtils.UnixTime;
			return response;
		}

		/// <summary>
		/// errorType 2 (CallResultError), with the game context, so the client can resynchronise.
		/// </summary>
		private ResponseMessage LogicalError(string message)
		{
			var response = new ResponseMessage(new ErrorMessage(message, 400, ErrorMessage.ErrorType.CallResultError));
			response.callResult.serverTime = (int)TimeUtils.UnixTime;
			if (Data != null) {
				response.gameContext = GameContextBytes();
			}
			return response;
		}
	}
}
