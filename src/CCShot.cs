using System.IO;
using UnityEngine;

/// <summary>
/// Saves textures as PNG files in the data folder.
/// </summary>
public static class CCShot
{
	public static string GetTexturePersistentDataPath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".png");
	}

	public static void SaveTextureToPersistentDataPath(Texture2D texture, string name)
	{
		if (texture == null)
			return;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(GetTexturePersistentDataPath(name), texture.EncodeToPNG());
	}
}
