// Stand-in for the game's server, which is not part of this project and is not rebuilt. It is
// written from the client's callers (StormAPI, LoginController, ChangeEventController and the
// request and response messages): a small HTTP server on this machine that decodes each request
// (POST to the API URL with "?messageType=<full class name>" and the message's protobuf bytes) with
// the game's own message classes and answers with a ResponseMessage as the client reads it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Social.ChangeEvents;
using Belsavel.Tutorials;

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
	/// - Facebook: facebookProtobufLogin links the account it names (fbuid and access token
	///   needed) and answers the player's Facebook models (GameData.FacebookModels), which login
	///   also sends while an account is linked; facebookLogout unlinks it and answers those models
	///   empty; updateFacebookGameFriendsProtobuf and getGroupDataProtobuf answer the friends who
	///   play (FacebookFriendsPlayingGame), getLeaderboardProtobuf the "Leaderboard" and getNews2
	///   the "News", each empty while no account is linked. The social change events update them:
	///   accepted requests and collected gifts leave the news, friends sent a gift or a request are
	///   marked so; the tutorial change events save the step reached, a completion or a skip in the
	///   "TutorialProgress", which the next login sends back;
	/// - setDeviceToken keeps the device's push token;
	/// - processProtobufAndroidMarketTransactions credits a good Google Play receipt (see
	///   GooglePlayReceipts) and answers the "UserInfo", else a logical error;
	/// - any other call: a plain success;
	/// - GET /content/NAME: the file content/NAME of the data folder (the content server).
	/// </summary>
	public class GameServer : IDisposable
	{
		public const string DefaultUrl = "http://127.0.0.1:8642/api";

		public const string FriendsKey = "FacebookFriendsPlayingGame";
		public const string NewsKey = "News";
		public const string LeaderboardKey = "Leaderboard";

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
		public readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

		/// <summary>
		/// The change events applied for the player, in version order. Like Calls, a concurrent queue:
		/// the server's thread adds to it while the tests read it.
		/// </summary>
		public readonly ConcurrentQueue<ReceivedChangeEvent> ChangeEvents = new ConcurrentQueue<ReceivedChangeEvent>();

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
				if (context.Request.HttpMethod == "GET") {
					ServeContent(context);
					return;
				}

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

		/// <summary>
		/// The content server's part: GET /content/NAME answers the file content/NAME of the data
		/// folder, else 404.
		/// </summary>
		private void ServeContent(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string file = Path.Combine(DataFolder, "content", Path.GetFileName(Uri.UnescapeDataString(path)));
			if (!path.StartsWith("/content/", StringComparison.Ordinal) || !File.Exists(file)) {
				Log("GET " + path + ": not found");
				context.Response.StatusCode = 404;
				context.Response.OutputStream.Close();
				return;
			}
			byte[] bytes = File.ReadAllBytes(file);
			context.Response.StatusCode = 200;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.OutputStream.Close();
			Log("GET " + path + ": " + bytes.Length + " bytes");
		}

		private ResponseMessage Answer(string messageType, byte[] body)
		{
			Type type = messageType == null ? null : typeof(ProtobufMessage).Assembly.GetType(messageType);
			if (type == null || !typeof(IAPIRequest).IsAssignableFrom(type)) {
				Log("unknown message type " + messageType);
				return LogicalError("Unknown message type " + messageType);
			}

			// Some requests have only a constructor with arguments: their fields come from the body.
			IAPIRequest request = (IAPIRequest)(type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
			request.Deserialize(body);
			RequestMessage header = request.RequestMessage;
			string method = header.method;
			Calls.Enqueue(method);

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
			switch (method) {
				case "login":
					SessionToken = Guid.NewGuid().ToString("N");
					response.callResult.session = new SessionMessage();
					response.callResult.session.token = SessionToken;
					response.gameContext = GameContextBytes();
					AddModels(response);
					Log("login: session " + SessionToken + ", " + response.modelKeys.Length + " models, change event version " + Data.ChangeEventVersion);
					return response;

				case "facebookProtobufLogin":
					FacebookLoginMessage login = (FacebookLoginMessage)request;
					if (string.IsNullOrEmpty(login.fbuid) || string.IsNullOrEmpty(login.accessToken)) {
						Log(method + ": refused: no Facebook account or session");
						return LogicalError("Facebook login needs an account and its access token");
					}
					Data.Fbuid = login.fbuid;
					AddFacebookModels(response, Data.FacebookModels.Keys);
					break;

				case "facebookLogout":
					Data.Fbuid = "";
					AddFacebookModels(response, Data.FacebookModels.Keys);
					break;

				case "updateFacebookGameFriendsProtobuf":
				case "getGroupDataProtobuf":
					AddFacebookModels(response, new[] { FriendsKey });
					break;

				case "getLeaderboardProtobuf":
					AddFacebookModels(response, new[] { LeaderboardKey });
					break;

				case "getNews2":
					AddFacebookModels(response, new[] { NewsKey });
					break;

				case "setDeviceToken":
					Data.DeviceToken = ((SetDeviceTokenMessage)request).deviceToken;
					break;

				case "processProtobufAndroidMarketTransactions":
					// The receipt is checked (GooglePlayReceipts); a good one is credited, and the
					// player's user info goes back with the answer.
					string receiptRefusal = GooglePlayReceipts.Credit(Data, (Belsavel.Shop.GooglePlayTransactionMessage)request);
					if (receiptRefusal != null) {
						Log(method + ": refused: " + receiptRefusal);
						return LogicalError(receiptRefusal);
					}
					AddModels(response, new[] { new KeyValuePair<string, ProtobufMessage>("UserInfo", Data.Models["UserInfo"]) });
					break;
			}

			if (carriesEvents || method == "applyChanges") {
				response.gameContext = GameContextBytes();
			}
			Log(method + ": ok" + (carriesEvents ? ", change event version " + Data.ChangeEventVersion : "")
				+ (response.modelKeys != null ? ", " + string.Join(", ", response.modelKeys) : ""));
			return response;
		}

		/// <summary>
		/// True while a Facebook account is linked to the player.
		/// </summary>
		public bool IsFacebookLinked
		{
			get { return !string.IsNullOrEmpty(Data.Fbuid); }
		}

		/// <summary>
		/// Every model of the data folder, and the Facebook models while an account is linked,
		/// each as a SelfDescribingProtobufMessage.
		/// </summary>
		private void AddModels(ResponseMessage response)
		{
			AddModels(response, Data.Models);
			if (IsFacebookLinked) {
				AddModels(response, Data.FacebookModels);
			}
		}

		/// <summary>
		/// The Facebook models under these keys: the player's while an account is linked, else
		/// empty ones (no friends, no news).
		/// </summary>
		private void AddFacebookModels(ResponseMessage response, IEnumerable<string> keys)
		{
			var models = new List<KeyValuePair<string, ProtobufMessage>>();
			foreach (string key in keys) {
				ProtobufMessage model;
				if (!Data.FacebookModels.TryGetValue(key, out model)) {
					continue;
				}
				if (!IsFacebookLinked) {
					model = (ProtobufMessage)Activator.CreateInstance(model.GetType());
				}
				models.Add(new KeyValuePair<string, ProtobufMessage>(key, model));
			}
			AddModels(response, models);
		}

		/// <summary>
		/// Adds the models to the response's, each as a SelfDescribingProtobufMessage.
		/// </summary>
		private void AddModels(ResponseMessage response, IEnumerable<KeyValuePair<string, ProtobufMessage>> models)
		{
			var keys = new List<string>(response.modelKeys ?? new string[0]);
			var values = new List<byte[]>(response.modelValues ?? new byte[0][]);
			foreach (KeyValuePair<string, ProtobufMessage> model in models) {
				keys.Add(model.Key);
				try {
					values.Add(new SelfDescribingProtobufMessage(model.Value).Serialize());
				}
				catch (Exception e) {
					throw new InvalidOperationException("Model " + model.Key + " cannot be sent: " + e.Message, e);
				}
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
				// Applied, then recorded, then acknowledged: whoever sees the version or the event
				// sees what it did.
				ApplyToFacebookModels(changeEvent);
				ApplyToTutorialProgress(changeEvent);
				ChangeEvents.Enqueue(new ReceivedChangeEvent { version = version, messageType = wrapped.messageType, message = changeEvent });
				Data.ChangeEventVersion = version;
				Log(method + ": change event v" + version + " " + wrapped.messageType + Contents(changeEvent));
			}
			return null;
		}

		/// <summary>
		/// What a change event carries besides its header, for the log: " {levelId=3, score=5200}"
		/// (its public fields of plain values and of lists of them), or nothing.
		/// </summary>
		private static string Contents(IChangeEvent changeEvent)
		{
			var fields = new List<string>();
			foreach (System.Reflection.FieldInfo field in changeEvent.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
				Type type = field.FieldType;
				Type item = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
				object value = field.GetValue(changeEvent);
				if (IsPlain(type)) {
					fields.Add(field.Name + "=" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
				}
				else if (value is System.Collections.IList && item != null && IsPlain(item)) {
					var items = new List<string>();
					foreach (object element in (System.Collections.IList)value) {
						items.Add(Convert.ToString(element, System.Globalization.CultureInfo.InvariantCulture));
					}
					fields.Add(field.Name + "=[" + string.Join(",", items) + "]");
				}
			}
			return fields.Count == 0 ? "" : " {" + string.Join(", ", fields) + "}";
		}

		private static bool IsPlain(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string);
		}

		/// <summary>
		/// The social change events: accepted requests and collected gifts leave the news; the
		/// friends a gift or a request went to (a gift sent back too) cannot be sent another.
		/// </summary>
		private void ApplyToFacebookModels(IChangeEvent changeEvent)
		{
			ProtobufMessage model;
			NewsMessage news = Data.FacebookModels.TryGetValue(NewsKey, out model) ? model as NewsMessage : null;
			var accepted = changeEvent as AcceptRequestChangeEventMessage;
			if (accepted != null && news != null && news.receivedRequests != null && accepted.requestIds != null) {
				news.receivedRequests.RemoveAll(received => accepted.requestIds.Contains(received.requestId));
			}
			var collected = changeEvent as CollectAndResendGiftChangeEventMessage;
			if (collected != null) {
				if (news != null && news.receivedGifts != null && collected.giftIds != null) {
					news.receivedGifts.RemoveAll(gift => collected.giftIds.Contains(gift.giftId));
				}
				MarkFriends(collected.profileIds, friend => friend.cantSendGift = true);
			}
			var sentGift = changeEvent as SendGiftChangeEventMessage;
			if (sentGift != null) {
				MarkFriends(sentGift.toProfileIds, friend => friend.cantSendGift = true);
			}
			var sentRequest = changeEvent as SendRequestChangeEventMessage;
			if (sentRequest != null) {
				MarkFriends(sentRequest.toProfileIds, friend => friend.cantSendRequest = true);
			}
		}

		private void ApplyToTutorialProgress(IChangeEvent changeEvent)
		{
			ProtobufMessage model;
			var progress = Data.Models.TryGetValue("TutorialProgress", out model) ? model as UserTutorialProgressDictionaryMessage : null;
			var updated = changeEvent as TutorialProgressUpdatedChangeEventMessage;
			var completed = changeEvent as TutorialCompletedChangeEventMessage;
			var skipped = changeEvent as TutorialSkippedChangeEventMessage;
			int tutorialId = updated != null ? updated.tutorialId : completed != null ? completed.tutorialId : skipped != null ? skipped.tutorialId : 0;
			if (progress == null || tutorialId == 0) {
				return;
			}
			UserTutorialProgressMessage saved;
			if (!progress.data.TryGetValue(tutorialId, out saved)) {
				saved = progress.data[tutorialId] = new UserTutorialProgressMessage { tutorialId = tutorialId };
			}
			saved.stepId = updated != null ? updated.stepId : saved.stepId;
			saved.State = updated != null ? TutorialProgressState.Started : completed != null ? TutorialProgressState.Completed : TutorialProgressState.Skipped;
		}

		private void MarkFriends(List<string> profileIds, Action<FacebookFriendPlayingGameMessage> mark)
		{
			ProtobufMessage model;
			var friends = Data.FacebookModels.TryGetValue(FriendsKey, out model) ? model as FacebookFriendPlayingGameDictionaryMessage : null;
			if (friends == null || profileIds == null) {
				return;
			}
			foreach (FacebookFriendPlayingGameMessage friend in friends.data.Values) {
				if (profileIds.Contains(friend.profileId)) {
					mark(friend);
				}
			}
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
