/*
 * Finds skin files on disk and loads one into a usable skin, running each job on a new background
 * thread and reporting the finished job through AsyncCompleteEvent. SearchSkinDirectory and
 * LoadSkin store their inputs and the chosen action in shared fields, then start a worker; only
 * one worker may run at a time. The loaded skin and a caller-set base skin sit inside a
 * MergedSkin, exposed as Skin, which tries the loaded skin first and the base skin when a lookup
 * fails.
 */
using RecrownedAthenaeum.ContentReaders;
using RecrownedAthenaeum.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using RecrownedAthenaeum.SpecialTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace RecrownedAthenaeum.UI.Skin
{
	/// <summary>
	/// Handlers run on the worker thread that finished the job.
	/// </summary>
	public delegate void AsyncComplete(SkinManager.Action actionCompleted);

	public class SkinManager
	{
		public enum Action
		{
			SEARCH,
			LOAD
		}

		public event AsyncComplete AsyncCompleteEvent;

		private const string EXTENSION = ".rbskin";

		private Thread thread;
		/// <summary>
		/// Inputs passed from the public methods to ThreadStart; they are written before the worker
		/// starts and read on it.
		/// </summary>
		private Action action;
		private GraphicsDevice graphicsDevice;
		private string selectedSkinPath;
		private SkinData skinDataToUse;

		private readonly MergedSkin mergedSkin = new MergedSkin();

		public bool ReadyForUse => loadedSkin != null && BaseSkin != null;

		/// <summary>
		/// Replaced by each search on the worker thread; a failed search leaves an empty list.
		/// </summary>
		public volatile List<string> skinPaths;
		/// <summary>
		/// Must be set before searching; a null or missing folder makes the search fail and yield
		/// an empty list.
		/// </summary>
		public string skinsDirectory;

		public ISkin Skin => mergedSkin;
		public ISkin loadedSkin
		{
			get => mergedSkin.mainSkin;
			private set { mergedSkin.mainSkin = value; }
		}
		public ISkin BaseSkin
		{
			get => mergedSkin.alternateSkin;
			set { mergedSkin.alternateSkin = value; }
		}

		public void SearchSkinDirectory()
		{
			action = Action.SEARCH;
			AttemptAsync();
		}
		public SkinData ReadSkinData(string path)
		{
			// The extension test ignores case, so "Dark.RBSKIN" is accepted; this runs on the
			// caller's thread.
			if (path.ToLower().EndsWith(EXTENSION))
				return JsonConvert.DeserializeObject<SkinData>(File.ReadAllText(path));
			else
				throw new ArgumentException("The path given does not point to a file with the required extension \".rbskin\" rather, has \"" + Path.GetExtension(path) + "\".");
		}
		public void LoadSkin(SkinData skinData, string path, GraphicsDevice graphicsDevice = null)
		{
			if (graphicsDevice == null)
				graphicsDevice = Configuration.graphicsDeviceManager.GraphicsDevice;

			action = Action.LOAD;
			this.graphicsDevice = graphicsDevice;
			selectedSkinPath = path;
			skinDataToUse = skinData;
			AttemptAsync();
		}

		private void AttemptAsync()
		{
			// A finished thread can be replaced, but a live one means a job is running, so the new
			// request throws.
			if (thread != null)
			{
				if (thread.IsAlive)
					throw new InvalidOperationException("Already performing task: " + action);
			}

			thread = new Thread(ThreadStart);
			thread.Start();
		}
		private void ThreadStart()
		{
			switch (action)
			{
				case Action.SEARCH:
					try
					{
						SearchForSkins();
					}
					catch (Exception)
					{
						// Any failure during the search gives an empty path list.
						skinPaths = new List<string>();
					}
					OnAsyncComplete(action = Action.SEARCH);
					break;

				case Action.LOAD:
					try
					{
						loadedSkin = LoadSkinFromData(skinDataToUse, selectedSkinPath, graphicsDevice);
					}
					catch (Exception)
					{
						// Any failure while loading, such as a missing file, leaves no loaded
						// skin, so ReadyForUse is false.
						loadedSkin = null;
					}
					// The event fires on failure too, so listeners must check loadedSkin.
					OnAsyncComplete(action = Action.LOAD);
					break;
			}
		}

		private void SearchForSkins()
		{
			// The old list is emptied in place, so code still holding it sees it cleared.
			skinPaths?.Clear();
			skinPaths = RecursiveSkinSearch(skinsDirectory);
		}
		private Skin LoadSkinFromData(SkinData skinData, string path, GraphicsDevice graphicsDevice)
		{
			TextureAtlasDataReader tadr = new TextureAtlasDataReader();

			// Only files in the skin file's own folder are indexed by name, so the atlas, image
			// and cursor must sit there; a missing name throws KeyNotFoundException.
			var textureFiles = Directory.GetParent(path).GetFiles();

			Dictionary<string, string> fileNamesToPaths = new Dictionary<string, string>();
			for (int i = 0; i < textureFiles.Length; i++)
				fileNamesToPaths.Add(textureFiles[i].Name, textureFiles[i].FullName);

			//Load Texture Atlas
			TextureAtlasData tad = JsonConvert.DeserializeObject<TextureAtlasData>(File.ReadAllText(fileNamesToPaths[skinData.nameOfTextureAtlas]));
			Texture2D t2dFile;
			using (FileStream fs = new FileStream(fileNamesToPaths[tad.textureName], FileMode.Open))
				t2dFile = Texture2D.FromStream(graphicsDevice, fs);
			TextureAtlas.Region[] regions = tadr.GenerateAtlasRegionsFromData(tad, t2dFile);
			TextureAtlas ta = new TextureAtlas(t2dFile, regions);

			//Load Cursor
			Texture2D cursorTexture;
			// A cursor name with an extension that matches a file is read from that file;
			// otherwise it is treated as an atlas region name. Example: "cursor.png" loads the
			// file, "cursor" uses the region.
			if (Path.HasExtension(skinData.cursorTextureName) && fileNamesToPaths.ContainsKey(skinData.cursorTextureName))
			{
				using (FileStream fs = new FileStream(fileNamesToPaths[skinData.cursorTextureName], FileMode.Open))
					cursorTexture = Texture2D.FromStream(graphicsDevice, fs);
			}
			else
				cursorTexture = ta[skinData.cursorTextureName].AsTexture2D(graphicsDevice);

			// The skin gets its own TextureAtlas over the same image and regions; ta serves only
			// the cursor lookup.
			Skin skin = new Skin(new TextureAtlas(t2dFile, regions), cursorTexture);

			// Colors and definitions must be added before Laminate; a duplicate name throws and
			// fails the whole load.
			for (int i = 0; i < skinData.colors.Length; i++)
			{
				var c = skinData.colors[i];
				skin.AddColor(c.name, new Color(c.r, c.g, c.b, c.a));
			}
			for (int i = 0; i < skinData.definitions.Length; i++)
			{
				var d = skinData.definitions[i];
				skin.AddDefinition(d.name, d.skin);
			}
			skin.Laminate();
			return skin;
		}
		/// <summary>
		/// Depth-first: a folder's matching files come before those of its subfolders, in the order
		/// Directory.GetFiles and GetDirectories return them.
		/// </summary>
		private List<string> RecursiveSkinSearch(string path)
		{
			string[] files = Directory.GetFiles(path);
			string[] dirs = Directory.GetDirectories(path);

			List<string> results = new List<string>();

			for (int i = 0; i < files.Length; i++)
			{
				if (files[i].ToLower().EndsWith(EXTENSION))
					results.Add(files[i]);
			}
			for (int i = 0; i < dirs.Length; i++)
				results.AddRange(RecursiveSkinSearch(dirs[i]));

			return results;
		}

		private void OnAsyncComplete(Action newState)
		{
			AsyncCompleteEvent?.Invoke(newState);
		}
	}

	/// <summary>
	/// Each call tries mainSkin first and falls back to alternateSkin on KeyNotFoundException or
	/// NullReferenceException, the latter covering a null main skin. Any other exception, such as
	/// InvalidOperationException from an unlaminated Skin, passes through.
	/// </summary>
	class MergedSkin : ISkin
	{
		public ISkin mainSkin, alternateSkin;

		/// <summary>
		/// Uses the main skin's cursor unless it is null.
		/// </summary>
		public Texture2D CursorTexture => mainSkin.CursorTexture != null ? mainSkin.CursorTexture : alternateSkin.CursorTexture;

		public void Draw(string regionName, string color, SpriteBatch batch, Rectangle destination, float rotation = 0, Vector2 origin = default)
		{
			try
			{
				mainSkin.Draw(regionName, color, batch, destination, rotation, origin);
			}
			catch (KeyNotFoundException)
			{
				alternateSkin.Draw(regionName, color, batch, destination, rotation, origin);
			}
			catch (NullReferenceException)
			{
				alternateSkin.Draw(regionName, color, batch, destination, rotation, origin);
			}
		}
		public Color GetColor(string name)
		{
			try
			{
				return mainSkin.GetColor(name);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.GetColor(name);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.GetColor(name);
			}
		}
		public TextureAtlas.Region GetTextureAtlasRegion(string name)
		{
			try
			{
				return mainSkin.GetTextureAtlasRegion(name);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.GetTextureAtlasRegion(name);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.GetTextureAtlasRegion(name);
			}
		}
		public Definitions.ISkinDefinitionData ObtainDefinition(string definitionName, Type type)
		{
			try
			{
				return mainSkin.ObtainDefinition(definitionName, type);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.ObtainDefinition(definitionName, type);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.ObtainDefinition(definitionName, type);
			}
		}
		public Definitions.ISkinDefinitionData ObtainDefinition(Type type)
		{
			try
			{
				return mainSkin.ObtainDefinition(type);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.ObtainDefinition(type);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.ObtainDefinition(type);
			}
		}
		public T ObtainDefinition<T>(string definitionName, Type type) where T : Definitions.ISkinDefinitionData
		{
			try
			{
				return mainSkin.ObtainDefinition<T>(definitionName, type);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.ObtainDefinition<T>(definitionName, type);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.ObtainDefinition<T>(definitionName, type);
			}
		}
		public T ObtainDefinition<T>(Type type) where T : Definitions.ISkinDefinitionData
		{
			try
			{
				return mainSkin.ObtainDefinition<T>(type);
			}
			catch (KeyNotFoundException)
			{
				return alternateSkin.ObtainDefinition<T>(type);
			}
			catch (NullReferenceException)
			{
				return alternateSkin.ObtainDefinition<T>(type);
			}
		}
	}
}
