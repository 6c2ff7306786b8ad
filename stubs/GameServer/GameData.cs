// Stand-in for the game's server (see GameServer.cs): the player and content it serves, read from
// the data folder. Written from the client's message classes, not from any server code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Belsavel.Core.Protobuf;

namespace GameServerStandIn
{
	/// <summary>
	/// The data folder: game-context.json holds the versions of the game context (systemDataVersion,
	/// systemDataPatchId, contentCdnVersion, cdnVersion), the player's changeEventVersion and the
	/// Facebook account linked to the player (fbuid, none if absent); models/KEY.json holds the
	/// model sent under KEY, as a JSON object naming its message class in "$type"; facebook/KEY.json
	/// likewise holds the player's Facebook side (the friends who play, what they sent, their
	/// leaderboard), sent only while an account is linked.
	/// </summary>
	public class GameData
	{
		public string SystemDataVersion = "1";
		public string SystemDataPatchId = "";
		public string ContentCdnVersion = "";
		public string CdnVersion = "";

		/// <summary>
		/// Version of the last change event applied for the player.
		/// </summary>
		public uint ChangeEventVersion;

		/// <summary>
		/// The Facebook account linked to the player; empty while none is.
		/// </summary>
		public string Fbuid = "";

		/// <summary>
		/// Push notification token of the player's device, as last set.
		/// </summary>
		public string DeviceToken;

		/// <summary>
		/// The models by game-context key, in file-name order.
		/// </summary>
		public readonly SortedDictionary<string, ProtobufMessage> Models = new SortedDictionary<string, ProtobufMessage>(StringComparer.Ordinal);

		/// <summary>
		/// The models of the player's Facebook side by game-context key, in file-name order.
		/// </summary>
		public readonly SortedDictionary<string, ProtobufMessage> FacebookModels = new SortedDictionary<string, ProtobufMessage>(StringComparer.Ordinal);

		public static GameData Load(string folder)
		{
			var data = new GameData();
			string contextPath = Path.Combine(folder, "game-context.json");
			if (File.Exists(contextPath)) {
				using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(contextPath))) {
					JsonMessageReader.Fill(data, json.RootElement);
				}
			}

			LoadModels(Path.Combine(folder, "models"), data.Models);
			LoadModels(Path.Combine(folder, "facebook"), data.FacebookModels);
			return data;
		}

		static void LoadModels(string modelFolder, SortedDictionary<string, ProtobufMessage> models)
		{
			if (Directory.Exists(modelFolder)) {
				foreach (string path in Directory.GetFiles(modelFolder, "*.json")) {
					string key = Path.GetFileNameWithoutExtension(path);
					try {
						using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(path))) {
							models[key] = (ProtobufMessage)JsonMessageReader.Read(json.RootElement, typeof(object));
						}
					}
					catch (Exception e) {
						throw new FormatException("Game server data " + path + ": " + e.Message, e);
					}
				}
			}
		}
	}
}
