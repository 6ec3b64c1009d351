/*
 * A clickable module that polls the mouse on each Update. It fires ClickedEvent when the left
 * button was held over its bounds on the previous update and, while still hovered, is now
 * released. Draw chooses an atlas region from the skin definition according to the disabled,
 * pressed and hovered state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RecrownedAthenaeum.UI.Skin;
using RecrownedAthenaeum.UI.Skin.Definitions;

namespace RecrownedAthenaeum.UI.Modular.Modules.Interactive
{
	public delegate void Clicked(Button button);

	public class Button : UIModule
	{
		public event Clicked ClickedEvent;
		public bool disabled;

		protected readonly ISkin skin;
		protected readonly ButtonSkinDefinition skinDefinition;
		private bool hovered, pressed;

		/// <summary>
		/// This looks up the ButtonSkinDefinition filed under definitionName for the Button type,
		/// then hands it to the other constructor.
		/// </summary>
		public Button(ISkin skin, string definitionName = null) : this(skin, skin.ObtainDefinition<ButtonSkinDefinition>(definitionName, typeof(Button)))
		{
		}

		public Button(ISkin skin, ButtonSkinDefinition skinDefinition)
		{
			this.skin = skin;
			this.skinDefinition = skinDefinition;
		}

		public override void Update(GameTime gameTime)
		{
			MouseState mouse = Mouse.GetState();
			hovered = bounds.Contains(mouse.Position);
			bool held = hovered && mouse.LeftButton == ButtonState.Pressed;
			// A click needs the held state from the previous update, so Update must run every
			// frame for clicks to register.
			if (pressed && hovered && !held && !disabled)
				ClickedEvent?.Invoke(this);
			pressed = held;
		}

		public override void Draw(SpriteBatch batch)
		{
			// Priority is disabled, then pressed, then hovered. A null result, including an
			// optional region left unset, falls back to upRegion.
			string regionName = disabled ? skinDefinition.disabledRegion : pressed ? skinDefinition.downRegion : hovered ? skinDefinition.selectedRegion : null;
			skin.GetTextureAtlasRegion(regionName ?? skinDefinition.upRegion).Draw(batch, bounds, Color.White);
		}
	}
}
