/*
 * Holds child modules and forwards Update and Draw to them in insertion order. When crop is set,
 * Draw restarts the caller's SpriteBatch with scissor testing so children are clipped to the
 * group's bounds, then restarts it again without clipping. It assumes the caller began the batch
 * with the same camera's matrix.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.Camera;
using System.Collections.Generic;

namespace RecrownedAthenaeum.UI.Modular
{
	public class UIModuleGroup : UIModule
	{
		/// <summary>
		/// One instance is shared by all groups and only turns on scissor testing.
		/// </summary>
		private static readonly RasterizerState scissorState = new RasterizerState { ScissorTestEnable = true };
		private readonly List<UIModule> modules = new List<UIModule>();
		private readonly bool crop;
		private readonly Camera2D camera;

		public UIModuleGroup(bool crop, Camera2D camera)
		{
			this.crop = crop;
			this.camera = camera;
		}

		public override void Update(GameTime gameTime)
		{
			foreach (UIModule module in modules)
				module.Update(gameTime);
		}

		public override void Draw(SpriteBatch batch)
		{
			if (crop)
			{
				// Ending the batch flushes the sprites already queued, so they are not clipped.
				batch.End();
				// The scissor rectangle is in screen pixels, so the top-left corner goes through
				// the camera matrix. The size is kept because the matrix only translates.
				Vector2 topLeft = Vector2.Transform(bounds.Location.ToVector2(), camera.TransformationMatrix);
				batch.GraphicsDevice.ScissorRectangle = new Rectangle(topLeft.ToPoint(), bounds.Size);
				batch.Begin(rasterizerState: scissorState, transformMatrix: camera.TransformationMatrix);
			}

			foreach (UIModule module in modules)
				module.Draw(batch);

			if (crop)
			{
				batch.End();
				// Only the camera matrix is restored; any other Begin settings the caller used
				// revert to their defaults.
				batch.Begin(transformMatrix: camera.TransformationMatrix);
			}
		}

		public void AddModules(params UIModule[] modules)
		{
			this.modules.AddRange(modules);
		}

		public void RemoveModule(UIModule module)
		{
			modules.Remove(module);
		}
	}
}
