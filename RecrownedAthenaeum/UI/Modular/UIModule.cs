/*
 * Base for UI elements: a bounds rectangle, a name, and empty Update and Draw hooks for subclasses
 * to override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RecrownedAthenaeum.UI.Modular
{
	public abstract class UIModule
	{
		public Rectangle bounds;
		public string Name { get; set; }

		public virtual void Update(GameTime gameTime)
		{
		}

		public virtual void Draw(SpriteBatch batch)
		{
		}
	}
}
