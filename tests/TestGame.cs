/*
 * Shared test host: one Game, built once, with two helpers. One loads the test atlas straight from
 * disk; the other renders a draw callback into an off-screen target and returns its pixels. Tests
 * set exitWhen to end a Run loop, and the assembly attribute keeps tests serial because they share
 * this game and its device.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using RecrownedAthenaeum.Camera;
using RecrownedAthenaeum.ContentReaders;
using RecrownedAthenaeum.Data;
using RecrownedAthenaeum.SpecialTypes;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace RecrownedAthenaeum.Tests
{
	// One real game for the whole run: MonoGame serves GL work of other threads only inside Run().
	class TestGame : Game
	{
		/// <summary>
		/// This climbs three levels from the build output to the test project's Content folder.
		/// </summary>
		public static readonly string content = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../Content"));
		/// <summary>
		/// The static initializer creates the game on first use.
		/// </summary>
		public static readonly TestGame instance = new TestGame();
		/// <summary>
		/// Update polls this on every frame; by default it never exits.
		/// </summary>
		public Func<bool> exitWhen = () => false;

		private TestGame()
		{
			// Camera2D reads the viewport through this.
			Configuration.graphicsDeviceManager = new GraphicsDeviceManager(this);
			// One frame runs here so the graphics device exists before any test uses it.
			RunOneFrame();
		}

		protected override void Update(GameTime gameTime)
		{
			if (exitWhen())
				Exit();
		}

		public TextureAtlas LoadAtlas()
		{
			// This bypasses the content pipeline: the PNG and JSON are read from disk, and regions
			// are built with the reader's public method.
			Texture2D texture = Texture2D.FromFile(GraphicsDevice, Path.Combine(content, "atlas.png"));
			TextureAtlasData data = JsonConvert.DeserializeObject<TextureAtlasData>(File.ReadAllText(Path.Combine(content, "atlas.tatlas")));
			return new TextureAtlas(texture, new TextureAtlasDataReader().GenerateAtlasRegionsFromData(data, texture));
		}

		public Color[] Render(int width, int height, Camera2D camera, Action<SpriteBatch> draw)
		{
			using RenderTarget2D target = new RenderTarget2D(GraphicsDevice, width, height);
			using SpriteBatch batch = new SpriteBatch(GraphicsDevice);
			// Setting the target also sets the viewport to its size, so a camera matrix built
			// afterwards centres on width/2 and height/2.
			GraphicsDevice.SetRenderTarget(target);
			// Transparent keeps undrawn pixels distinct from any drawn colour.
			GraphicsDevice.Clear(Color.Transparent);
			batch.Begin(samplerState: SamplerState.PointClamp, transformMatrix: camera?.TransformationMatrix);
			draw(batch);
			batch.End();
			// The target is unbound before its pixels are read back.
			GraphicsDevice.SetRenderTarget(null);
			Color[] pixels = new Color[width * height];
			// Pixels come back row by row: index = y * width + x.
			target.GetData(pixels);
			return pixels;
		}
	}
}
