/*
 * Reads a TextureAtlas from content as two blocks, each an int32 byte count followed by that many
 * bytes. The first block is an image file and the second is ASCII JSON naming regions of it. The
 * static helpers must be called in that order, and NinePatchDataReader shares them.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using RecrownedAthenaeum.Data;
using RecrownedAthenaeum.SpecialTypes;
using System.IO;
using System.Text;

namespace RecrownedAthenaeum.ContentReaders
{
	public class TextureAtlasDataReader : ContentTypeReader<TextureAtlas>
	{
		protected override TextureAtlas Read(ContentReader input, TextureAtlas existingInstance)
		{
			Texture2D texture = ReadTexture(input);
			TextureAtlasData data = ReadData<TextureAtlasData>(input);
			return new TextureAtlas(texture, GenerateAtlasRegionsFromData(data, texture));
		}

		public TextureAtlas.Region[] GenerateAtlasRegionsFromData(TextureAtlasData textureAtlasData, Texture2D atlasTexture)
		{
			TextureAtlas.Region[] regions = new TextureAtlas.Region[textureAtlasData.regions.Length];
			// Every region gets a reference to the same atlas texture rather than its own copy.
			for (int i = 0; i < regions.Length; i++)
				regions[i] = new TextureAtlas.Region(textureAtlasData.regions[i].name, textureAtlasData.regions[i].bounds, atlasTexture);
			return regions;
		}

		internal static Texture2D ReadTexture(ContentReader input)
		{
			// The length prefix is read first, then exactly that many bytes, which leaves the
			// reader at the start of the JSON block.
			using (MemoryStream stream = new MemoryStream(input.ReadBytes(input.ReadInt32())))
				return Texture2D.FromStream(input.GetGraphicsDevice(), stream);
		}

		internal static T ReadData<T>(ContentReader input)
		{
			// The bytes are decoded as ASCII, so any non-ASCII byte in a name turns into '?'.
			return JsonConvert.DeserializeObject<T>(Encoding.ASCII.GetString(input.ReadBytes(input.ReadInt32())));
		}
	}
}
