/*
 * Sample game that ties the library together. It loads a font, an atlas and a nine-patch through
 * the content pipeline, builds and laminates a base skin, and starts an asynchronous search for
 * skin files. Update reacts to the skin manager's completion flags: it loads the first skin found,
 * then adds a Next button that eases the camera to the second page. Draw renders the book through
 * the camera matrix.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.Camera;
using RecrownedAthenaeum.SpecialTypes;
using RecrownedAthenaeum.UI.Book;
using RecrownedAthenaeum.UI.Modular;
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System;
using System.IO;

namespace RecrownedAthenaeum.Example
{
	public class ExampleGame : Game
	{
		private readonly SkinManager skinManager = new SkinManager();
		private readonly Camera2D camera = new Camera2D();
		private readonly Book book = new Book();
		/// <summary>
		/// Pages are placed on grid cells; once the book sizes them, page two begins one screen
		/// width to the right.
		/// </summary>
		private readonly Page pageOne = new Page(0, 0) { Name = "one" }, pageTwo = new Page(1, 0) { Name = "two" };
		private SpriteBatch batch;
		private SpriteFont font;
		/// <summary>
		/// These are set by the skin manager's completion callback and cleared in Update; volatile
		/// makes the callback's writes visible to Update.
		/// </summary>
		private volatile bool searched, loaded;

		public static void Main()
		{
			using ExampleGame game = new ExampleGame();
			game.Run();
		}

		public ExampleGame()
		{
			// This must be set before anything builds a camera matrix.
			Configuration.graphicsDeviceManager = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";
			IsMouseVisible = true;
		}

		protected override void LoadContent()
		{
			batch = new SpriteBatch(GraphicsDevice);
			font = Content.Load<SpriteFont>("font");
			TextureAtlas atlas = Content.Load<TextureAtlas>("ui");

			// The cursor region is copied into its own texture.
			Skin baseSkin = new Skin(atlas, atlas["cursor"].AsTexture2D(GraphicsDevice));
			baseSkin.AddColor("text", Color.Black);
			// Both definitions can use "default" because they are filed under different module
			// types.
			baseSkin.AddDefinition("default", new ButtonSkinDefinition("down", "up") { selectedRegion = "selected" });
			baseSkin.AddDefinition("default", new TextButtonSkinDefinition("down", "up") { selectedRegion = "selected", fontColor = "text" });
			// Laminating locks the skin, so later AddColor or AddDefinition calls throw
			// InvalidOperationException.
			baseSkin.Laminate();

			skinManager.BaseSkin = baseSkin;
			skinManager.skinsDirectory = Path.Combine(AppContext.BaseDirectory, "Skins");
			// Each completion sets one flag and clears the other, since both are assigned on every
			// call.
			skinManager.AsyncCompleteEvent += action =>
			{
				searched = action == SkinManager.Action.SEARCH;
				loaded = action == SkinManager.Action.LOAD;
			};
			// This returns at once; the result arrives through AsyncCompleteEvent.
			skinManager.SearchSkinDirectory();

			Rectangle screen = GraphicsDevice.Viewport.Bounds;
			NinePatch panel = Content.Load<NinePatch>("panel");
			// An x of screen.Width + 40 keeps a 40-pixel margin inside page two.
			pageTwo.AddModules(new NinePatchModule(panel) { bounds = new Rectangle(screen.Width + 40, 40, screen.Width - 80, screen.Height - 80) });
			book.Initiate(camera, screen);
			book.AddPages(pageOne, pageTwo);
			// One update lets the book give the pages their grid bounds before the camera jumps.
			book.Update(new GameTime());
			// This moves the camera to the page centre at once, with no easing.
			book.GoToPage(pageOne);
		}

		protected override void Update(GameTime gameTime)
		{
			if (searched)
			{
				searched = false;
				// The first path found is used; an empty result makes this index throw.
				string path = skinManager.skinPaths[0];
				// Loading is also asynchronous, and its completion sets loaded.
				skinManager.LoadSkin(skinManager.ReadSkinData(path), path);
			}
			if (loaded)
			{
				loaded = false;
				// The button is created only after the load completes, so it takes its "default"
				// definition from the loaded skin.
				TextButton next = new TextButton("Next", font, skinManager.Skin) { bounds = new Rectangle(300, 200, 200, 60) };
				// The easing runs over later book.Update calls.
				next.ClickedEvent += button => book.LerpToPage(pageTwo);
				pageOne.AddModules(next);
			}
			book.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.CornflowerBlue);
			// Point sampling keeps pixels hard-edged when scaled.
			batch.Begin(samplerState: SamplerState.PointClamp, transformMatrix: camera.TransformationMatrix);
			book.Draw(batch);
			batch.End();
		}

		/// <summary>
		/// Adapts a NinePatch to the module system by drawing it into the module's bounds.
		/// </summary>
		private class NinePatchModule : UIModule
		{
			private readonly NinePatch ninePatch;

			public NinePatchModule(NinePatch ninePatch)
			{
				this.ninePatch = ninePatch;
			}

			public override void Draw(SpriteBatch batch)
			{
				ninePatch.Draw(batch, Color.White, bounds);
			}
		}
	}
}
