using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game;
using GameServerStandIn;
using PlayerStandIn;
using UnityEngine;
using Xunit;

// The engine's world and the shared type model are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belsavel.Tests
{
	/// <summary>
	/// Before any test, the game's Resources (its settings file) are in place, as the Player puts
	/// them before the first scene, so AppConfig points every test at this machine.
	/// </summary>
	public static class TestStart
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterResources()
		{
			Program.RegisterResources(Path.Combine(AppContext.BaseDirectory, "Resources"));
			// The settings file's server, on a free port of this machine, so that a test run and a
			// Player can run side by side.
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "AppConfig.json"));
			Resources.Register("AppConfig", new TextAsset(System.Text.Encoding.UTF8.GetBytes(settings.Replace(":8642/", ":" + port + "/"))));
		}

		/// <summary>
		/// The template serializers are added to the shared type model once a process, as
		/// ApplicationController does on its first start; this marks them added for it too.
		/// </summary>
		public static void InitSerialization()
		{
			var done = typeof(ApplicationController).GetField("_serializationInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			if (!(bool)done.GetValue(null)) {
				Belsavel.Core.Protobuf.ProtobufTemplateManager.InitSerialization();
				done.SetValue(null, true);
			}
		}
	}

	/// <summary>Tests that run the engine loop share its static world, so they run one at a time.</summary>
	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection {}

	/// <summary>
	/// Starts the game in-process as stubs/Player does (its Resources, the server stand-in, the first
	/// scene), in a fresh persistent-data folder; Dispose quits it.
	/// </summary>
	public sealed class GameHarness : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "belsavel-tests", Guid.NewGuid().ToString("N"));
		public GameServer Server;

		public GameHarness()
		{
			PlayerLoop.Reset();
			Directory.CreateDirectory(DataPath);
			Application.SetPersistentDataPath(DataPath);
			Server = Program.StartGame();
			Server.Log = line => {};
		}

		public Animator App
		{
			get { return GameObject.Find("ApplicationController").GetComponent<Animator>(); }
		}

		/// <summary>Runs frames until the app reaches the state (Init, Map or Game).</summary>
		public void RunUntilState(string state, float maxSeconds = 60)
		{
			Assert.True(PlayerLoop.RunUntil(() => App.CurrentStateName == state, maxSeconds), "state " + App.CurrentStateName + ", not " + state);
		}

		/// <summary>Sends the queued change events and returns those of type T the server received.</summary>
		public List<T> Sent<T>()
		{
			// Until the server has the last event queued (the client's queues can be empty while
			// another request is still carrying the batch).
			ChangeEventController events = UnityEngine.Object.FindObjectOfType<ChangeEventController>();
			uint last = events.ChangeEvents.NextChangeEventVersion - 1;
			events.FlushChangeEvents();
			PlayerLoop.RunUntil(() => Server.Data.ChangeEventVersion >= last, 10);
			// An event that can drop loot reaches the server wrapped with its drops.
			return Server.ChangeEvents.Select(e => e.message is LootChangeEventMessage ? ((LootChangeEventMessage)e.message).wrappedChangeEventMessage.GetMessage() : e.message).OfType<T>().ToList();
		}

		/// <summary>Quits (the scene is destroyed, as at the end of the process) and starts again on the same server.</summary>
		public void Restart()
		{
			PlayerLoop.Reset();
			Program.CreateFirstScene();
		}

		public void Dispose()
		{
			PlayerLoop.Reset();
			Server.Stop();
		}
	}
}
