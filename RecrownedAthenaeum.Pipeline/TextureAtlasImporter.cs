/*
 * Reads a .tatlas JSON atlas description and the image file it names, and hands both as one value
 * to the texture atlas processor.
 */
using Microsoft.Xna.Framework.Content.Pipeline;

using System.IO;

namespace RecrownedAthenaeum.Pipeline.TextureAtlas {
	[ContentImporter(".tatlas", DisplayName = "Texture Atlas Importer", DefaultProcessor = "TextureAtlasProcessor")]
	class TextureAtlasImporter : ContentImporter<TextureAtlasImporter.Package> {
		internal struct Package {
			internal Data.TextureAtlasData textureAtlasData;
			internal byte[]                textureBytes;
		}

		public override Package Import(string filename, ContentImporterContext context) {
			Package package = new Package();

			package.textureAtlasData = Newtonsoft.Json.JsonConvert.DeserializeObject<Data.TextureAtlasData>(File.ReadAllText(filename));

			package.textureBytes = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(filename), package.textureAtlasData.textureName));

			return package;
		}
	}
}
