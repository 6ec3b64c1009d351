/*
 * Holds one skin's resources: a texture atlas, a cursor texture, named colors, and definitions
 * grouped first by module type and then by name. A skin is filled with AddColor and AddDefinition,
 * then Laminate freezes it; definitions can only be read after that, and no more can be added.
 * Unknown color or definition names throw KeyNotFoundException, which MergedSkin catches to fall
 * back to another skin. Disposing releases the atlas and cursor, after which drawing and
 * definition lookups throw ObjectDisposedException.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.SpecialTypes;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System;
using System.Collections.Generic;

namespace RecrownedAthenaeum.UI.Skin
{
	public class Skin : IDisposable, ISkin
	{
		/// <summary>
		/// Set by Laminate and never cleared; it switches the skin from being filled to being read.
		/// </summary>
		public bool Laminated { get; private set; }
		public virtual Texture2D CursorTexture { get; private set; }

		private bool disposed;
		private TextureAtlas textureAtlas;


		private Dictionary<string, Color> colors;
		/// <summary>
		/// The outer key is the definition's UIModuleType and the inner key its name, so one name
		/// can be reused across module types.
		/// </summary>
		private Dictionary<Type, Dictionary<string, ISkinDefinitionData>> definitions;

		public Skin(TextureAtlas textureAtlas, Texture2D cursorTexture)
		{
			this.textureAtlas = textureAtlas;
			CursorTexture = cursorTexture;

			colors = new Dictionary<string, Color>();
			definitions = new Dictionary<Type, Dictionary<string, ISkinDefinitionData>>();
		}

		public virtual TextureAtlas.Region GetTextureAtlasRegion(string name)
		{
			return textureAtlas[name];
		}

		public virtual Color GetColor(string name)
		{
			// An unknown name throws KeyNotFoundException from the dictionary indexer.
			return colors[name];
		}

		public virtual void Draw(string regionName, string color, SpriteBatch batch, Rectangle destination, float rotation = 0, Vector2 origin = default)
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			// The color is looked up before the call, so an unknown color name throws
			// KeyNotFoundException before anything is drawn.
			textureAtlas.Draw(regionName, batch, destination, colors[color], rotation, origin);
		}
		public virtual ISkinDefinitionData ObtainDefinition(string definitionName, Type type)
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			if (!Laminated)
				throw new InvalidOperationException("Skin has yet to be laminated yet.");

			// A null name selects the definition stored as "default".
			if (definitionName == null)
				definitionName = "default";

			// A missing type or a missing name under it both raise KeyNotFoundException, the
			// exception MergedSkin falls back on.
			if (!definitions.ContainsKey(type) || !definitions[type].ContainsKey(definitionName))
				throw new KeyNotFoundException("Could not find skin of type " + type.Name + " with name " + definitionName);

			return definitions[type][definitionName];
		}
		public virtual ISkinDefinitionData ObtainDefinition(Type type)
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			return ObtainDefinition(null, type);
		}
		public virtual T ObtainDefinition<T>(string definitionName, Type type) where T : ISkinDefinitionData
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			if (definitionName == null)
				definitionName = "default";

			// The cast throws InvalidCastException if the stored definition is not a T.
			return (T)ObtainDefinition(definitionName, type);
		}
		public virtual T ObtainDefinition<T>(Type type) where T : ISkinDefinitionData
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			return ObtainDefinition<T>(null, type);
		}

		public virtual void AddDefinition(string definitionName, ISkinDefinitionData skinDefinition)
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			if (Laminated)
				throw new InvalidOperationException("This object has been laminated and cannot be edited.");

			// The first definition for a type creates its inner table, and a repeated name under
			// an existing type is rejected. Unlike the lookups, a null name is not turned into
			// "default" here.
			if (!definitions.ContainsKey(skinDefinition.UIModuleType))
				definitions.Add(skinDefinition.UIModuleType, new Dictionary<string, ISkinDefinitionData>());
			else if (definitions[skinDefinition.UIModuleType].ContainsKey(definitionName))
				throw new ArgumentException("Type of definition with that name already exists!");

			definitions[skinDefinition.UIModuleType].Add(definitionName, skinDefinition);
		}
		public virtual void AddColor(string name, Color color)
		{
			if (Laminated)
				throw new InvalidOperationException("This object has been laminated and cannot be edited.");

			colors.Add(name, color);
		}

		/// <summary>
		/// Call this once all colors and definitions are added; nothing undoes it.
		/// </summary>
		public void Laminate()
		{
			Laminated = true;
		}

		public void Dispose()
		{
			// A second Dispose call throws instead of returning.
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void Dispose(bool disposing)
		{
			// The textures are released only on an explicit Dispose; the finalizer passes false
			// and only marks the skin disposed.
			if (disposing && !disposed)
			{
				textureAtlas.Dispose();
				CursorTexture.Dispose();
			}
			disposed = true;
		}

		~Skin()
		{
			Dispose(false);
		}

	}
}
