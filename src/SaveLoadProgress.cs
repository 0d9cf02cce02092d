/*
 * Keeps the shared ProgressData in one BinaryFormatter file, savedProgress.gd in the persistent
 * data folder. SaveGame rewrites the whole file, and LoadGame, called by getSharedProgressData on
 * first use, reads it back through a binder that resolves only the listed types by full name; that
 * refusal, a missing file or any read failure gives a new ProgressData.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Saves ProgressData as SaveLoad saves GameData, in a file of its own.
/// </summary>
public static class SaveLoadProgress {

	private sealed class ProgressDataBinder : SerializationBinder {
		/// <summary>
		/// Every type stored under ProgressData must be listed; one left out makes each load fail
		/// and start from empty progress.
		/// </summary>
		static Type[] allowedTypes = { typeof(ProgressData), typeof(GameProgress1010), typeof(GameProgress1010[]), typeof(TileData),
			typeof(TileData[,]), typeof(BlockData), typeof(BlockData[]), typeof(int[,]) };
		public override Type BindToType(string assemblyName, string typeName) {
			Type type = allowedTypes.FirstOrDefault(t => t.FullName == typeName);
			if (type == null) {
				throw new SerializationException("Unexpected type in progress data: " + typeName);
			}
			return type;
		}
	}

	static string FilePath() {
		return Application.persistentDataPath + "/savedProgress.gd";
	}

	public static void SaveGame() {
		ProgressData saveData = ProgressData.getSharedProgressData();
		using (FileStream file = File.Create(FilePath())) {
			new BinaryFormatter().Serialize(file, saveData);
		}
	}

	/// <summary>
	/// A missing, corrupt or unexpected file gives empty progress.
	/// </summary>
	public static ProgressData LoadGame() {
		if (!File.Exists(FilePath())) {
			return new ProgressData();
		}
		using (FileStream file = File.Open(FilePath(), FileMode.Open)) {
			try {
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new ProgressDataBinder();
				return (ProgressData)bf.Deserialize(file);
			} catch {
				return new ProgressData();
			}
		}
	}
}
