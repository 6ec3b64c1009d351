/*
 * Prepares the imported atlas for writing. The atlas data is serialized back to JSON and encoded
 * as ASCII bytes, and the texture bytes are passed on as the same array.
 */
using Microsoft.Xna.Framework.Content.Pipeline;

using System.Text;

using Newtonsoft.Json;

using TProcess = RecrownedAthenaeum.Pipeline.TextureAtlas.TextureAtlasImporter.Package;

namespace RecrownedAthenaeum.Pipeline.TextureAtlas {
	[ContentProcessor(DisplayName = "Texture Atlas - RecrownedAthenaeum")]
	class TextureAtlasProcessor : ContentProcessor<TProcess, TextureAtlasProcessor.Package> {
		internal struct Package {
			public byte[] textureBytes;
			public byte[] textureAtlasDataBytes;
		}

		public override Package Process(TProcess input, ContentProcessorContext context) {
			Package package = new Package();

			package.textureBytes        = input.textureBytes;
			package.textureAtlasDataBytes = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(input.textureAtlasData));

			return package;
		}
	}
}
