// Stand-in for Unity's Resources: assets load from the folder UnityHost.ResourcesPath, the file extension
// left out of the path as in Unity (.png: Texture2D or Sprite, .wav: AudioClip, text files: TextAsset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".csv", ".tsv", ".json", ".bytes" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = FindDirectory(Path.GetDirectoryName(path.TrimEnd('/')));
			if (dir == null)
				return null;
			string name = Path.GetFileName(path.TrimEnd('/'));
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)) {
				if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) {
					Object asset = LoadFile(file, systemTypeInstance);
					if (asset != null)
						return asset;
				}
			}
			return null;
		}

		// Every asset of type T in the folder and its subfolders.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = FindDirectory(path.TrimEnd('/'));
			if (dir == null)
				return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
		}

		// Nothing is freed here: loaded assets stay cached.
		public static void UnloadUnusedAssets() { }

		internal static void Forget() { cache.Clear(); }

		// The folder at a resources-relative path; names match regardless of case, as in Unity.
		static string FindDirectory(string relative)
		{
			string dir = UnityHost.ResourcesPath;
			if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
				return null;
			foreach (string part in (relative ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)) {
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
				if (dir == null)
					return null;
			}
			return dir;
		}

		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			// Only .png, .wav and the listed text extensions load here; any other file gives null,
			// while Unity also loads other imported assets such as .jpg images or .ogg audio.
			Type assetType = ext == ".png" ? (type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
				: ext == ".wav" ? typeof(AudioClip)
				: TextExtensions.Contains(ext) ? typeof(TextAsset) : null;
			if (assetType == null || !type.IsAssignableFrom(assetType))
				return null;
			string key = Path.GetFullPath(file) + "|" + assetType.Name;
			Object asset;
			if (cache.TryGetValue(key, out asset) && asset)
				return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			if (assetType == typeof(Sprite)) {
				var texture = (Texture2D)LoadFile(file, typeof(Texture2D));
				asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			} else if (assetType == typeof(Texture2D)) {
				asset = Texture2D.FromPng(File.ReadAllBytes(file));
			} else if (assetType == typeof(AudioClip)) {
				asset = AudioClip.FromWav(File.ReadAllBytes(file));
			} else {
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			asset.name = name;
			cache[key] = asset;
			return asset;
		}
	}

	public class TextAsset : Object
	{
		byte[] data;

		/// <summary>
		/// Unity's TextAsset has public constructors taking no argument or a string; here the only
		/// one is internal and takes the file's bytes.
		/// </summary>
		internal TextAsset(byte[] bytes) { data = bytes; }

		public string text { get { return new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true).ReadToEnd(); } }
		public byte[] bytes { get { return data; } }
	}
}
