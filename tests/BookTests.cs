/*
 * Checks Book against an 800x600 screen and 1/60 s frames. It covers page bounds from grid cells,
 * removed pages staying unsized, instant jumps, and an eased move that finishes in 30 to 90
 * frames.
 */
using Microsoft.Xna.Framework;
using RecrownedAthenaeum.Camera;
using RecrownedAthenaeum.UI.Book;
using System;
using Xunit;

namespace RecrownedAthenaeum.Tests
{
	public class BookTests
	{
		[Fact]
		public void BookSizesPagesOnItsGridAndMovesTheCameraToThem()
		{
			GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
			Camera2D camera = new Camera2D();
			Book book = new Book();
			book.Initiate(camera, new Rectangle(0, 0, 800, 600));
			Page first = new Page(0, 0) { Name = "first" }, second = new Page(1, 0) { Name = "second" }, removed = new Page(0, 1) { Name = "removed" };
			book.AddPages(first, second, removed);
			book.RemovePage(removed);
			book.Update(frame);
			// Grid cell (1,0) is one screen width right: x = 1 * 800.
			Assert.Equal(new Rectangle(800, 0, 800, 600), second.bounds);
			// A page removed before the update is never sized, so its flag stays set.
			Assert.True(removed.requiresSizeUpdate);

			book.GoToPage(first);
			// The camera goes to the page centre, (800/2, 600/2).
			Assert.Equal(new Vector2(400, 300), camera.Position);

			book.LerpToPage(second);
			int frames = 0;
			// The 120-frame cap stops the loop if the easing never arrives; X must stay between
			// the two centres throughout.
			while (camera.Position != new Vector2(1200, 300) && frames < 120)
			{
				book.Update(frame);
				frames++;
				Assert.InRange(camera.Position.X, 400, 1200);
			}
			Assert.InRange(frames, 30, 90);

			book.GoToPage(first);
			// After a jump, an update must not move the camera off the target.
			book.Update(frame);
			Assert.Equal(new Vector2(400, 300), camera.Position);
		}
	}
}
