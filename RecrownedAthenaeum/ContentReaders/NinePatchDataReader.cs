/*
 * Builds a NinePatch from content that holds a length-prefixed image block and then
 * length-prefixed JSON border widths. It reuses TextureAtlasDataReader's helpers in that same
 * order.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.Data;
using RecrownedAthenaeum.SpecialTypes;

namespace RecrownedAthenaeum.ContentReaders
{
	public class NinePatchDataReader : ContentTypeReader<NinePatch>
	{
		protected override NinePatch Read(ContentReader input, NinePatch existingInstance)
		{
			Texture2D texture = TextureAtlasDataReader.ReadTexture(input);
			NinePatchData data = TextureAtlasDataReader.ReadData<NinePatchData>(input);
			// The JSON fields are passed in the constructor's left, right, bottom, top order.
			return new NinePatch(texture, data.left, data.right, data.bottom, data.top);
		}
	}
}
