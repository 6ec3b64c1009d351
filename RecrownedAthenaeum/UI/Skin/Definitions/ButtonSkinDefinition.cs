/*
 * Names the atlas regions a Button is drawn with, filed by Skin under the Button type; the
 * constructor fills only up and down.
 */
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using System;

namespace RecrownedAthenaeum.UI.Skin.Definitions
{
	public class ButtonSkinDefinition : ISkinDefinitionData
	{
		public Type UIModuleType => typeof(Button);

		public string upRegion, downRegion, disabledRegion, selectedRegion;

		public ButtonSkinDefinition(string downRegion, string upRegion)
		{
			this.downRegion = downRegion;
			this.upRegion = upRegion;
		}
	}
}
