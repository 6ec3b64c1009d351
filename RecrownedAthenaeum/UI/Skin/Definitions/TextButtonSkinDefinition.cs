/*
 * Button skin data plus a font color name, for TextButton.
 */
using RecrownedAthenaeum.UI.Modular.Modules.Interactive;
using System;

namespace RecrownedAthenaeum.UI.Skin.Definitions
{
	public class TextButtonSkinDefinition : ButtonSkinDefinition, ISkinDefinitionData
	{
		/// <summary>
		/// Because the interface is listed again, calls through ISkinDefinitionData return
		/// TextButton, so Skin files it there.
		/// </summary>
		public new Type UIModuleType => typeof(TextButton);

		public string fontColor;

		public TextButtonSkinDefinition(string downRegion, string upRegion) : base(downRegion, upRegion)
		{
		}
	}
}
