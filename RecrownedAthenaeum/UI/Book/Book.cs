/*
 * Arranges named pages on one plane and moves a shared Camera2D between their centers, either
 * snapping with GoToPage or easing over later updates after LerpToPage. Initiate must run first,
 * because Update and GoToPage use the camera and Update sizes pages from the stored dimensions. On
 * each Update, any page flagged for resizing gets the book's width and height, which places it by
 * its grid position, and then it is updated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.Camera;
using System.Collections.Generic;
using System.Linq;

namespace RecrownedAthenaeum.UI.Book
{
	public class Book
	{
		private Camera2D camera;
		private Page targetPage;
		private Dictionary<string, Page> pages = new Dictionary<string, Page>();
		private Rectangle dimensions;

		public void Initiate(Camera2D camera, Rectangle dimensions)
		{
			this.camera = camera;
			this.dimensions = dimensions;
		}
		public void Draw(SpriteBatch batch)
		{
			for (int i = 0; i < pages.Count; i++)
				pages.ElementAt(i).Value.Draw(batch);
		}
		public void Update(GameTime gameTime)
		{
			if (targetPage != null)
			{
				Vector2 center;
				Rectangle rect = targetPage.bounds;
				// Center of the target page, for example bounds (800, 0, 800, 600) give (1200,
				// 300).
				center.X = rect.X + rect.Width * 0.5f;
				center.Y = rect.Y + rect.Height * 0.5f;

				camera.LinearInterpolationToPosition(0.4f, center, (float)gameTime.ElapsedGameTime.TotalSeconds);

				// Exact equality is needed to clear the target; until then every Update keeps
				// easing toward it.
				if (camera.Position == center)
					targetPage = null;
			}

			for (int i = 0; i < pages.Count; i++)
			{
				Page page = pages.ElementAt(i).Value;
				if (page.requiresSizeUpdate)
					page.ApplySize(dimensions.Width, dimensions.Height);
				page.Update(gameTime);
			}
		}

		public void AddPages(params Page[] pages)
		{
			foreach (Page page in pages)
				this.pages.Add(page.Name, page);
		}
		public void RemovePage(Page page)
		{
			RemovePage(page.Name);
		}
		public void RemovePage(string name)
		{
			pages.Remove(name);
		}
		public void LerpToPage(Page page)
		{
			targetPage = page;
		}
		public void GoToPage(Page page)
		{
			Rectangle rect = page.bounds;
			camera.Position.X = rect.X + rect.Width * 0.5f;
			camera.Position.Y = rect.Y + rect.Height * 0.5f;
		}
	}
}
