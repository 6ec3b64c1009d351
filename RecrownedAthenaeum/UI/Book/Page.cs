/*
 * A page fixed to a grid cell, whose ApplySize turns that cell into bounds; Book calls it while
 * requiresSizeUpdate is true.
 */
using RecrownedAthenaeum.UI.Modular;

namespace RecrownedAthenaeum.UI.Book
{
	public class Page : UIModuleGroup
	{
		private readonly int pageX, pageY;
		public bool requiresSizeUpdate;

		public Page(int pageX, int pageY) : base(false, null)
		{
			this.pageX = pageX;
			this.pageY = pageY;
			requiresSizeUpdate = true;
			Name = ToString();
		}

		public virtual void ApplySize(int width, int height)
		{
			// Example: pageX 2, pageY 1 at 800 by 600 give bounds (1600, 600, 800, 600).
			bounds.X = pageX * width;
			bounds.Y = pageY * height;
			bounds.Width = width;
			bounds.Height = height;
			requiresSizeUpdate = false;
		}
	}
}
