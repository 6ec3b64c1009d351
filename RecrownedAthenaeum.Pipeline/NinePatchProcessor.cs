/*
 * Turns the imported package into the form the writer expects. The nine-patch data is serialized
 * back to JSON text and stored as ASCII bytes, while the texture bytes pass through unchanged.
 */
using Microsoft.Xna.Framework.Content.Pipeline;

using System.Text;

using Newtonsoft.Json;

using TProcess = RecrownedAthenaeum.Pipeline.NinePatch.NinePatchImporter.Package;

namespace RecrownedAthenaeum.Pipeline.NinePatch {
	[ContentProcessor(DisplayName = "Nine Patch - RecrownedAthenaeum")]
	class NinePatchProcessor : ContentProcessor<TProcess, NinePatchProcessor.Package> {
		internal struct Package {
			internal byte[] ninePatchDataBytes;
			internal byte[] textureBytes;
		}

		public override Package Process(TProcess input, ContentProcessorContext context) {
			Package package = new Package();

			package.ninePatchDataBytes = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(input.ninePatchData));
			package.textureBytes        = input.textureBytes;

			return package;
		}
	}
}
