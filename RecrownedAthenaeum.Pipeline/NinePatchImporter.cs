/*
 * Reads a .9p JSON description and the image it names, and packs both into one value that the
 * pipeline passes to the nine-patch processor.
 */
using Microsoft.Xna.Framework.Content.Pipeline;

using System.IO;

namespace RecrownedAthenaeum.Pipeline.NinePatch {
	[ContentImporter(".9p", DisplayName = "Nine Patch Importer", DefaultProcessor = "NinePatchProcessor")]
	class NinePatchImporter : ContentImporter<NinePatchImporter.Package> {
		internal struct Package {
			internal Data.NinePatchData ninePatchData;
			internal byte[]             textureBytes;
		}
		public override Package Import(string filename, ContentImporterContext context) {
			Package package = new Package();

			package.ninePatchData = Newtonsoft.Json.JsonConvert.DeserializeObject<Data.NinePatchData>(File.ReadAllText(filename));

			package.textureBytes = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(filename), package.ninePatchData.textureName));

			return package;
		}
	}
}
