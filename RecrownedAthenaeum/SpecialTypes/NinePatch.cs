/*
 * Draws a texture stretched into any rectangle while its borders keep their pixel size. Corners
 * are copied unscaled, edges stretch along one axis and the centre stretches along both.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RecrownedAthenaeum.SpecialTypes
{
	public class NinePatch
	{
		public readonly Texture2D texture;
		public readonly int left, right, bottom, top;

		public NinePatch(Texture2D texture, int left, int right, int bottom, int top)
		{
			this.texture = texture;
			this.left = left;
			this.right = right;
			this.bottom = bottom;
			this.top = top;
		}

		public void Draw(SpriteBatch batch, Color color, Rectangle destination)
		{
			// The four cut points per axis are matched between source and destination. For a
			// 20-wide texture with left 2 and right 2, the source cuts are 0, 2, 18, 20 and the
			// destination cuts are Left, Left+2, Right-2, Right.
			int[] sourceX = { 0, left, texture.Width - right, texture.Width };
			int[] sourceY = { 0, top, texture.Height - bottom, texture.Height };
			int[] destinationX = { destination.Left, destination.Left + left, destination.Right - right, destination.Right };
			int[] destinationY = { destination.Top, destination.Top + top, destination.Bottom - bottom, destination.Bottom };

			// Each of the nine cells spans neighbouring cut points, so only the middle column and
			// row change size with the destination.
			for (int x = 0; x < 3; x++)
			{
				for (int y = 0; y < 3; y++)
				{
					Rectangle source = new Rectangle(sourceX[x], sourceY[y], sourceX[x + 1] - sourceX[x], sourceY[y + 1] - sourceY[y]);
					Rectangle part = new Rectangle(destinationX[x], destinationY[y], destinationX[x + 1] - destinationX[x], destinationY[y + 1] - destinationY[y]);
					batch.Draw(texture, part, source, color);
				}
			}
		}
	}
}
