/*
 * Keeps a 2D camera position and turns it into a translation matrix that puts Position at the
 * centre of the current viewport. It also eases Position toward a target at a rate scaled by frame
 * time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RecrownedAthenaeum.Camera
{
	public class Camera2D
	{
		public Vector2 Position;

		public Matrix TransformationMatrix
		{
			get
			{
				Viewport viewport = Configuration.graphicsDeviceManager.GraphicsDevice.Viewport;
				return Matrix.CreateTranslation(viewport.Width * 0.5f - Position.X, viewport.Height * 0.5f - Position.Y, 0);
			}
		}

		public void LinearInterpolationToPosition(float alpha, Vector2 target, float delta)
		{
			// The blend factor is alpha * delta * 20, clamped to 0..1. For example, alpha 0.1 with
			// delta 1/60 moves about 3.3% of the remaining distance.
			Position = Vector2.Lerp(Position, target, MathHelper.Clamp(alpha * delta * 20f, 0, 1));
			// Snapping once within half a unit lets the easing end exactly on target, since the
			// blend alone only approaches it.
			if (Vector2.Distance(Position, target) < 0.5f)
				Position = target;
		}
	}
}
