/*
 * Renders three buttons on a page into an 8x4 target and checks pixels. It covers the up region of
 * a plain button, the disabled region, and text centred in the skin's text colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.Camera;
using RecrownedAthenaeum.UI.Book;
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System.Collections.Generic;
using Xunit;

namespace RecrownedAthenaeum.Tests
{
	public class ButtonTests
	{
		[Fact]
		public void ButtonsOnAPageDrawTheirSkinRegionsThroughTheCamera()
		{
			TestGame game = TestGame.instance;
			Skin skin = new Skin(game.LoadAtlas(), null);
			skin.AddColor("text", Color.Yellow);
			skin.AddDefinition("default", new ButtonSkinDefinition("down", "up") { disabledRegion = "disabled" });
			skin.AddDefinition("default", new TextButtonSkinDefinition("down", "up") { fontColor = "text" });
			skin.Laminate();
			Texture2D glyph = new Texture2D(game.GraphicsDevice, 2, 2);
			glyph.SetData(new[] { Color.White, Color.White, Color.White, Color.White });
			Rectangle glyphBounds = new Rectangle(0, 0, 2, 2);
			// A one-glyph font: 'A' is a 2x2 white glyph with line spacing 2 and no kerning, so
			// MeasureString("A") is 2x2.
			SpriteFont font = new SpriteFont(glyph, new List<Rectangle> { glyphBounds }, new List<Rectangle> { glyphBounds }, new List<char> { 'A' }, 2, 0, new List<Vector3> { new Vector3(0, 2, 0) }, null);

			Page page = new Page(1, 0);
			// At grid (1,0) with size 8x4 the page bounds are (8,0,8,4), which the three buttons
			// fill side by side.
			page.ApplySize(8, 4);
			page.AddModules(
				new Button(skin) { bounds = new Rectangle(8, 0, 2, 4) },
				new Button(skin) { bounds = new Rectangle(10, 0, 2, 4), disabled = true },
				new TextButton("A", font, skin) { bounds = new Rectangle(12, 0, 4, 4) });
			// Render makes the viewport 8x4, so the matrix translates by (4 - 12, 2 - 2) = (-8,
			// 0), and world x 8 lands on pixel 0.
			Camera2D camera = new Camera2D { Position = page.bounds.Center.ToVector2() };
			Color[] pixels = game.Render(8, 4, camera, page.Draw);

			// Pixels are indexed y * 8 + x. Update never runs, so no button is hovered or pressed;
			// pixel 0 is the first button's up region.
			Assert.Equal(Color.Red, pixels[0]);
			Assert.Equal(Color.Lime, pixels[2]);
			// Pixel 4 is the text button's up region, left of its glyph.
			Assert.Equal(Color.Red, pixels[4]);
			// Pixels 13 = (5,1) and 22 = (6,2) are world (13,1) and (14,2), inside the 2x2 glyph
			// centred at (13,1).
			Assert.Equal(Color.Yellow, pixels[13]);
			Assert.Equal(Color.Yellow, pixels[22]);
		}
	}
}
