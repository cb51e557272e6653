// Stand-in for the Game Framework's GameManager: the worlds and their levels, the game's and the player's variables, the background music.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.GameStructure.Worlds.ObjectModel;
using UnityEngine;

namespace GameFramework.GameStructure
{
	/// <summary>
	/// Reads the worlds and levels from a JSON TextAsset in Resources: { "Worlds": [ { "Type": ..., field: value, ...,
	/// "Levels": [ { "Type": ..., field: value, ... }, ... ] }, ... ] }. "Type" names the asset class, assembly-qualified (World or Level
	/// by default, or a class derived from them such as a game's own level asset); the other entries set that class's
	/// fields or properties by name, as the asset's inspector would. Worlds are numbered from 1 in file order and levels
	/// from 1 across all worlds, so WorldLevelNumbers follows from the file. Saved state is then read over the file's.
	/// </summary>
	public class GameManager : Singleton<GameManager>
	{
		[Tooltip("Resources path of the JSON that lists the worlds and their levels.")]
		public string GameStructurePath = "GameStructure";

		public AudioSource BackGroundAudioSource;

		public GameItemManager<World> Worlds { get; private set; }
		/// <summary>The levels being played from, normally those of the selected world.</summary>
		public GameItemManager<Level> Levels { get; set; }
		/// <summary>Indexed from 0 by world: the first and last level number of each world.</summary>
		public MinMax[] WorldLevelNumbers { get; private set; }
		public Variables Variables { get; private set; }
		public Player Player { get; private set; }

		protected override void GameSetup()
		{
			DontDestroyOnLoad(gameObject);
			Variables = new Variables("Variable.");
			Player = new Player();
			LoadGameStructure();
		}

		void LoadGameStructure()
		{
			var worlds = new List<World>();
			var numbers = new List<MinMax>();
			int levelNumber = 0;
			using (JsonDocument document = JsonDocument.Parse(Resources.Load<TextAsset>(GameStructurePath).text))
			{
				foreach (JsonElement worldData in document.RootElement.GetProperty("Worlds").EnumerateArray())
				{
					var world = (World)CreateItem(worldData, typeof(World), worlds.Count + 1);
					var levels = new List<Level>();
					foreach (JsonElement levelData in worldData.GetProperty("Levels").EnumerateArray())
						levels.Add((Level)CreateItem(levelData, typeof(Level), ++levelNumber));
					world.Levels = new GameItemManager<Level>(levels.ToArray());
					numbers.Add(new MinMax { Min = levelNumber - levels.Count + 1, Max = levelNumber });
					worlds.Add(world);
				}
			}
			Worlds = new GameItemManager<World>(worlds.ToArray());
			WorldLevelNumbers = numbers.ToArray();
			Levels = Worlds.Selected.Levels;
		}

		static readonly JsonSerializerOptions ValueOptions = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

		static GameItem CreateItem(JsonElement data, Type type, int number)
		{
			if (data.TryGetProperty("Type", out JsonElement typeName))
				type = FindType(typeName.GetString());
			// ScriptableObject.CreateInstance<T> for a type known only at run time.
			var item = (GameItem)typeof(ScriptableObject).GetMethod("CreateInstance", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
			item.Number = number;
			foreach (JsonProperty entry in data.EnumerateObject())
			{
				if (entry.Name != "Type" && entry.Name != "Levels")
					SetMember(item, entry.Name, entry.Value);
			}
			item.LoadPlayerPrefs();
			return item;
		}

		// An assembly-qualified name ("AcademyLevel, Game") loads the game's assembly if nothing has yet.
		static Type FindType(string name)
		{
			Type type = Type.GetType(name);
			if (type == null)
				throw new ArgumentException("No asset class named " + name);
			return type;
		}

		static void SetMember(object target, string name, JsonElement value)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, flags);
				if (field != null)
				{
					field.SetValue(target, value.Deserialize(field.FieldType, ValueOptions));
					return;
				}
				PropertyInfo property = type.GetProperty(name, flags);
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, value.Deserialize(property.PropertyType, ValueOptions));
					return;
				}
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + name);
		}
	}
}
