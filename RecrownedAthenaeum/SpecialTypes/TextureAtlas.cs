/*
 * A single texture with named rectangular regions, looked up through the string indexer. Each
 * Region holds the shared texture, so it can draw itself with only its bounds as the source
 * rectangle. AsTexture2D copies a region's pixels into a separate texture. Disposing the atlas
 * frees the shared texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace RecrownedAthenaeum.SpecialTypes
{
	public class TextureAtlas : IDisposable
	{
		private Texture2D texture;
		private Dictionary<string, Region> regions = new Dictionary<string, Region>();

		/// <summary>
		/// An unknown name throws KeyNotFoundException from the dictionary.
		/// </summary>
		public Region this[string name] => regions[name];

		public TextureAtlas(Texture2D texture, Region[] regions)
		{
			this.texture = texture;
			foreach (Region region in regions)
				this.regions.Add(region.name, region);
		}

		public void Draw(string regionName, SpriteBatch batch, Rectangle destination, Color color, float rotation = 0, Vector2 origin = default)
		{
			this[regionName].Draw(batch, destination, color, rotation, origin);
		}

		public void Dispose()
		{
			// This frees the texture that every Region draws from.
			texture.Dispose();
		}

		public class Region
		{
			public readonly string name;
			public readonly Rectangle bounds;
			private readonly Texture2D texture;

			public Region(string name, Rectangle bounds, Texture2D texture)
			{
				this.name = name;
				this.bounds = bounds;
				this.texture = texture;
			}

			public void Draw(SpriteBatch batch, Rectangle destination, Color color, float rotation = 0, Vector2 origin = default)
			{
				// The region's bounds act as the source rectangle, at layer depth 0 with no
				// flipping.
				batch.Draw(texture, destination, bounds, color, rotation, origin, SpriteEffects.None, 0);
			}

			public Texture2D AsTexture2D(GraphicsDevice graphicsDevice)
			{
				// The array is sized to the region alone; a 4x4 region reads 16 colours.
				Color[] data = new Color[bounds.Width * bounds.Height];
				texture.GetData(0, bounds, data, 0, data.Length);
				// The new texture is the caller's to dispose and is independent of the atlas.
				Texture2D regionTexture = new Texture2D(graphicsDevice, bounds.Width, bounds.Height);
				regionTexture.SetData(data);
				return regionTexture;
			}
		}
	}
}
