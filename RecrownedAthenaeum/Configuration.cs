/*
 * Static holder for the GraphicsDeviceManager; Camera2D reads the viewport through it, so set it
 * first.
 */
using Microsoft.Xna.Framework;

namespace RecrownedAthenaeum
{
	public static class Configuration
	{
		public static GraphicsDeviceManager graphicsDeviceManager;
	}
}
