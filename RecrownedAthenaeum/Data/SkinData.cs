/*
 * JSON shape of a skin file: atlas and cursor names, named RGBA colours and named definitions.
 */
using Newtonsoft.Json;
using RecrownedAthenaeum.UI.Skin.Definitions;

namespace RecrownedAthenaeum.Data
{
	public class SkinData
	{
		public string nameOfTextureAtlas, cursorTextureName;
		public ColorData[] colors;
		public DefinitionData[] definitions;

		public struct ColorData
		{
			public string name;
			public int r, g, b, a;
		}

		public struct DefinitionData
		{
			public string name;
			/// <summary>
			/// Auto type names record the concrete definition class in the JSON, so this
			/// interface-typed field can be deserialized.
			/// </summary>
			[JsonProperty(TypeNameHandling = TypeNameHandling.Auto)]
			public ISkinDefinitionData skin;
		}
	}
}
