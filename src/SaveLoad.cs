/*
 * Stores the shared GameData in one binary file in the app's persistent data folder. Loading
 * restricts deserialization to GameData and int arrays. It falls back to fresh defaults when the
 * file is missing or cannot be read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoad {

	private sealed class GameDataBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName) {
			if (typeName == typeof(GameData).FullName) {
				return typeof(GameData);
			}
			if (typeName == typeof(int[]).FullName) {
				return typeof(int[]);
			}
			// Any other type name aborts deserialization. The catch in LoadGame turns that into
			// default data.
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}

	public static void SaveGame() {
		GameData saveData = GameData.getSharedGamedata();
		
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create overwrites the previous save.
		using (FileStream file = File.Create(Application.persistentDataPath + "/savedGames.gd")) {
			bf.Serialize(file, saveData);
		}
	}
	
	public static GameData LoadGame()
	{
		if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
		{
			FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new GameDataBinder();
				return (GameData)bf.Deserialize(file);
			}
			catch
			{
				// An unreadable or unexpected file gives default data, so stored scores and
				// settings are replaced in memory by defaults.
				return new GameData();
			}
			finally
			{
				// Runs after either return, so the file handle is released in both paths.
				file.Close();
			}
		}
		return new GameData();
	}
}
