/*
 * JSON shape of a nine-patch: a texture name and four border widths in pixels.
 */
namespace RecrownedAthenaeum.Data
{
	public class NinePatchData
	{
		public string textureName;
		public int left, right, bottom, top;
	}
}
