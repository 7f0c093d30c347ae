/*
 * Loads and saves device settings as JSON files, with the document Id acting as the marker that
 * ties the two together.
 */
using BrisaZo.Exceptions;
using BrisaZo.Hardware.Config;
using System.Text.Json;

namespace BrisaZo.Repositories;

public static class StoredConfigRepository
{
	private const int MaxValidFileSize = 1024 * 1024; // 1 MiB

	public static StoredDeviceConfig? LoadDeviceConfig(string filename)
	{
		string fileContent;
		using (var fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
		{
			// Files over 1 MiB are rejected from the stream length before any content is read.
			if (fs.Length > MaxValidFileSize)
			{
				throw new InvalidDocumentException(Properties.Resources.ConfigFile_TooBig);
			}

			using (var file = new StreamReader(fs))
			{
				fileContent = file.ReadToEnd();
			}
		}

		var storedConfig = JsonSerializer.Deserialize<StoredDeviceConfig>(fileContent)!;
		// A file whose Id differs or is absent is refused.
		if (storedConfig.Id != StoredDeviceConfig.DocumentId)
		{
			throw new InvalidDocumentException(Properties.Resources.ConfigFile_InvalidDocumentId);
		}

		return storedConfig;
	}


	public static void SaveDeviceConfig(string filename, StoredDeviceConfig config)
	{
		// Overwrites any Id on the passed object so that LoadDeviceConfig accepts the written
		// file; the caller's config object is changed as well.
		config.Id = StoredDeviceConfig.DocumentId;

		string json = JsonSerializer.Serialize(config, new JsonSerializerOptions
		{
			WriteIndented = true,
		});

		// WriteAllText replaces an existing file.
		File.WriteAllText(filename, json);
	}
}
