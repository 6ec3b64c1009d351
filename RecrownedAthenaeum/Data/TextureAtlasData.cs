/*
 * JSON shape of an atlas: a texture name plus each region's name and pixel rectangle.
 */
using Microsoft.Xna.Framework;

namespace RecrownedAthenaeum.Data
{
	public class TextureAtlasData
	{
		public string textureName;
		public AtlasRegionData[] regions;

		public struct AtlasRegionData
		{
			public string name;
			public Rectangle bounds;
		}
	}
}
