/*
 * Tests Skin's rules. It checks that names are unique per module type, that lookups are allowed
 * only after Laminate, and that additions are refused after it. It also covers lookup failures,
 * tinting by a named colour, and disposal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System;
using System.Collections.Generic;
using Xunit;

namespace RecrownedAthenaeum.Tests
{
	public class SkinTests
	{
		[Fact]
		public void SkinFindsDefinitionsByTypeAndNameOnceLaminatedAndDrawsInNamedColour()
		{
			TestGame game = TestGame.instance;
			Texture2D cursor = new Texture2D(game.GraphicsDevice, 1, 1);
			Skin skin = new Skin(game.LoadAtlas(), cursor);
			ButtonSkinDefinition button = new ButtonSkinDefinition("down", "up");
			skin.AddDefinition("default", button);
			// A second Button definition under another name.
			skin.AddDefinition("other", new ButtonSkinDefinition("up", "down"));
			skin.AddColor("half", new Color(128, 128, 128));
			// Reusing a name throws ArgumentException, even with a different definition object.
			Assert.Throws<ArgumentException>(() => skin.AddDefinition("other", button));
			// Lookups before laminating throw InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => skin.ObtainDefinition(typeof(Button)));

			skin.Laminate();
			Assert.Throws<InvalidOperationException>(() => skin.AddColor("late", Color.Red));
			Assert.Throws<InvalidOperationException>(() => skin.AddDefinition("late", button));
			// A lookup without a name returns the instance stored as "default".
			Assert.Same(button, skin.ObtainDefinition<ButtonSkinDefinition>(typeof(Button)));
			Assert.Equal("down", skin.ObtainDefinition<ButtonSkinDefinition>("other", typeof(Button)).upRegion);
			Assert.Throws<KeyNotFoundException>(() => skin.ObtainDefinition("missing", typeof(Button)));
			// Button definitions are not found under the TextButton type.
			Assert.Throws<KeyNotFoundException>(() => skin.ObtainDefinition(typeof(TextButton)));
			Assert.Throws<KeyNotFoundException>(() => skin.GetTextureAtlasRegion("missing"));

			// Tinting the red "up" region by grey 128 gives 255 * 128 / 255 = 128 in red and 0
			// elsewhere.
			Color[] pixels = game.Render(4, 4, null, batch => skin.Draw("up", "half", batch, new Rectangle(0, 0, 4, 4)));
			Assert.All(pixels, pixel => Assert.Equal(new Color(128, 0, 0), pixel));

			skin.Dispose();
			// Disposing the skin disposes its cursor texture, and later lookups throw
			// ObjectDisposedException.
			Assert.True(cursor.IsDisposed);
			Assert.Throws<ObjectDisposedException>(() => skin.ObtainDefinition(typeof(Button)));
		}
	}
}
