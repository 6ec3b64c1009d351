/*
 * Exercises SkinManager. It checks asynchronous searches for .rbskin files, parsing of typed skin
 * definitions, and asynchronous loading. Loading needs the shared game to run so its graphics work
 * can finish. It also checks the fallback to the base skin's colours and the behaviour when a load
 * fails.
 */
using Microsoft.Xna.Framework;
using RecrownedAthenaeum.Data;
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace RecrownedAthenaeum.Tests
{
	public class SkinManagerTests
	{
		/// <summary>
		/// A sample skin file in the test content folder.
		/// </summary>
		private readonly string skinPath = Path.Combine(TestGame.content, "skin.rbskin");

		[Fact]
		public void SearchSkinDirectoryFindsRbskinFilesAtAllDepthsThenRaisesSearch()
		{
			string root = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(root, "a", "b"));
			// There are two skin files at different depths with different extension case, plus one
			// .json file that must be ignored.
			foreach (string file in new[] { "top.rbskin", "a/b/deep.RBSKIN", "a/atlas.json" })
				File.WriteAllText(Path.Combine(root, file), "{}");
			SkinManager manager = new SkinManager { skinsDirectory = root };
			SkinManager.Action? completed = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			manager.AsyncCompleteEvent += action => { completed = action; done.Set(); };

			manager.SearchSkinDirectory();
			// Completion is raised off the test thread, so the test waits up to five seconds.
			Assert.True(done.Wait(5000));
			Assert.Equal(SkinManager.Action.SEARCH, completed);
			// Names are sorted ordinally, so the order of discovery does not matter; the extension
			// match is case-insensitive and recursive.
			Assert.Equal(new[] { "deep.RBSKIN", "top.rbskin" }, manager.skinPaths.Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));

			// A missing directory still raises completion, with an empty list.
			SkinManager missing = new SkinManager { skinsDirectory = Path.Combine(root, "missing") };
			ManualResetEventSlim searched = new ManualResetEventSlim();
			missing.AsyncCompleteEvent += action => searched.Set();
			missing.SearchSkinDirectory();
			Assert.True(searched.Wait(5000));
			Assert.Empty(missing.skinPaths);
		}

		[Fact]
		public void ReadSkinDataReadsTypedDefinitionsAndRefusesOtherExtensions()
		{
			SkinManager manager = new SkinManager();
			SkinData data = manager.ReadSkinData(skinPath);
			Assert.Equal("atlas.tatlas", data.nameOfTextureAtlas);
			Assert.Equal(255, data.colors[0].g);
			// The second definition comes back as its concrete TextButtonSkinDefinition type.
			Assert.Equal("text", Assert.IsType<TextButtonSkinDefinition>(data.definitions[1].skin).fontColor);
			// Files without the skin extension are refused with ArgumentException.
			Assert.Throws<ArgumentException>(() => manager.ReadSkinData(Path.Combine(TestGame.content, "atlas.tatlas")));
		}

		[Fact]
		public void LoadSkinBuildsTheSkinOnItsThreadAndFallsBackToBaseSkin()
		{
			TestGame game = TestGame.instance;
			Skin baseSkin = new Skin(game.LoadAtlas(), null);
			baseSkin.AddColor("base", Color.Orange);
			baseSkin.Laminate();
			SkinManager fileCursor = new SkinManager { BaseSkin = baseSkin }, regionCursor = new SkinManager { BaseSkin = baseSkin };
			int loaded = 0, frames = 0;
			// Callbacks may run on other threads, so the counter is changed atomically.
			fileCursor.AsyncCompleteEvent += action => Interlocked.Increment(ref loaded);
			regionCursor.AsyncCompleteEvent += action => Interlocked.Increment(ref loaded);
			// Reading twice gives two separate objects, so the second can be edited alone.
			SkinData data = fileCursor.ReadSkinData(skinPath), regionData = fileCursor.ReadSkinData(skinPath);
			// Given a region name and a GraphicsDevice, the second manager's cursor comes back as
			// 16 white pixels. The first keeps the file's own cursor, which is 6 wide.
			regionData.cursorTextureName = "white";

			fileCursor.LoadSkin(data, skinPath);
			regionCursor.LoadSkin(regionData, skinPath, game.GraphicsDevice);
			// A second LoadSkin on the same manager throws InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => fileCursor.LoadSkin(data, skinPath));
			// Frames are pumped until both loads report back, or for up to 1200 frames, because
			// graphics work from other threads is served only inside Run.
			game.exitWhen = () => loaded == 2 || ++frames > 1200;
			game.Run();

			Assert.True(fileCursor.ReadyForUse);
			ISkin skin = fileCursor.Skin;
			// The loaded skin supplies "text", while "base" is found by falling back to BaseSkin.
			Assert.Equal(Color.Lime, skin.GetColor("text"));
			Assert.Equal(Color.Orange, skin.GetColor("base"));
			Assert.Equal("up", skin.ObtainDefinition<ButtonSkinDefinition>(typeof(Button)).upRegion);
			Assert.Equal("text", skin.ObtainDefinition<TextButtonSkinDefinition>(typeof(TextButton)).fontColor);
			Assert.Equal(6, skin.CursorTexture.Width);
			Color[] cursor = new Color[16];
			regionCursor.Skin.CursorTexture.GetData(cursor);
			Assert.All(cursor, pixel => Assert.Equal(Color.White, pixel));

			SkinManager broken = new SkinManager { BaseSkin = baseSkin };
			ManualResetEventSlim failed = new ManualResetEventSlim();
			broken.AsyncCompleteEvent += action => failed.Set();
			// An atlas name that does not exist makes the load fail. Completion is still raised,
			// ReadyForUse stays false, and Skin returns the base skin.
			data.nameOfTextureAtlas = "missing.tatlas";
			broken.LoadSkin(data, skinPath);
			Assert.True(failed.Wait(5000));
			Assert.False(broken.ReadyForUse);
			Assert.Equal(Color.Orange, broken.Skin.GetColor("base"));
		}
	}
}
