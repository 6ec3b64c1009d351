/*
 * Runs the MonoGame content builder on the test content, then loads the built atlas and nine-patch
 * through the readers. It checks region bounds and pixels, and where each nine-patch cell lands
 * when drawn at 20x10.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RecrownedAthenaeum.SpecialTypes;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace RecrownedAthenaeum.Tests
{
	public class PipelineTests
	{
		[Fact]
		public void MgcbBuildsAtlasAndNinePatchThatTheReadersLoad()
		{
			string output = Directory.CreateTempSubdirectory().FullName;
			// Output and intermediate files go to a fresh temporary directory.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", $"mgcb /@:Content.mgcb /outputDir:{output} /intermediateDir:{output}/obj") { WorkingDirectory = Path.GetDirectoryName(TestGame.content), RedirectStandardOutput = true };
			using Process mgcb = Process.Start(start);
			string log = mgcb.StandardOutput.ReadToEnd();
			mgcb.WaitForExit();
			// The builder's output becomes the failure message.
			Assert.True(mgcb.ExitCode == 0, log);

			TestGame game = TestGame.instance;
			// Assets load by path relative to the build output directory.
			ContentManager content = new ContentManager(game.Services, output);
			TextureAtlas atlas = content.Load<TextureAtlas>("Content/atlas");
			Assert.Equal(new Rectangle(4, 0, 4, 4), atlas["down"].bounds);
			// 16 colours fit the 4x4 region.
			Color[] region = new Color[16];
			atlas["down"].AsTexture2D(game.GraphicsDevice).GetData(region);
			Assert.All(region, pixel => Assert.Equal(Color.Blue, pixel));

			NinePatch patch = content.Load<NinePatch>("Content/patch");
			Assert.Equal((2, 2, 2, 2), (patch.left, patch.right, patch.bottom, patch.top));
			// A null camera draws with no transform.
			Color[] pixels = game.Render(20, 10, null, batch => patch.Draw(batch, Color.White, new Rectangle(0, 0, 20, 10)));
			// Width is 20 and borders are 2. Pixel 21 = (1,1) and 199 = (19,9) are corners; 22 =
			// (2,1) is the top edge; 40 = (0,2) is the left edge; 110 = (10,5) is the centre.
			Assert.Equal(Color.Red, pixels[21]);
			Assert.Equal(Color.Red, pixels[199]);
			Assert.Equal(Color.Lime, pixels[22]);
			Assert.Equal(Color.Lime, pixels[40]);
			Assert.Equal(Color.Blue, pixels[110]);
		}
	}
}
