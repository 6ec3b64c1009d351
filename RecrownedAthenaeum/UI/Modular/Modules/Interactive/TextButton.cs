/*
 * A Button that draws a string centred on its bounds, over the button region, in a skin colour
 * named by its TextButtonSkinDefinition.
 */
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;

namespace RecrownedAthenaeum.UI.Modular.Modules.Interactive
{
	public class TextButton : Button
	{
		public string text;
		private readonly SpriteFont font;

		/// <summary>
		/// Looking up under the TextButton type keeps these definitions apart from plain Button
		/// definitions that share a name.
		/// </summary>
		public TextButton(string text, SpriteFont font, ISkin skin, string definitionName = null) : base(skin, skin.ObtainDefinition<TextButtonSkinDefinition>(definitionName, typeof(TextButton)))
		{
			this.text = text;
			this.font = font;
		}

		public override void Draw(SpriteBatch batch)
		{
			base.Draw(batch);
			// The cast holds because the constructor only ever passes a TextButtonSkinDefinition.
			string fontColor = ((TextButtonSkinDefinition)skinDefinition).fontColor;
			// Half the measured size is subtracted from the centre. Bounds (12,0,4,4) with 2x2
			// text give (14,2) - (1,1) = (13,1).
			batch.DrawString(font, text, bounds.Center.ToVector2() - font.MeasureString(text) * 0.5f, skin.GetColor(fontColor));
		}
	}
}
