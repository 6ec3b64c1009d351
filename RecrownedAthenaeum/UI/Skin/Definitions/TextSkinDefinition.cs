/*
 * Internal skin data that holds one color name, filed under the type UIModuleType reports.
 */
using RecrownedAthenaeum.UI.Modular.Modules;
using System;
using System.Net.Mime;

namespace RecrownedAthenaeum.UI.Skin.Definitions
{
	internal class TextSkinDefinition : ISkinDefinitionData
	{
		public Type UIModuleType => typeof(MediaTypeNames.Text);

		public string color;

		public TextSkinDefinition(string color)
		{
			this.color = color;
		}
	}
}
