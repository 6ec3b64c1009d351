/*
 * Serializes the processed atlas package into compiled content and names the runtime reader type,
 * given as type name plus assembly, that loads it.
 */
using TWrite = RecrownedAthenaeum.Pipeline.TextureAtlas.TextureAtlasProcessor.Package;

using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace RecrownedAthenaeum.Pipeline.TextureAtlas {
	[ContentTypeWriter]
	class TextureAtlasWriter : ContentTypeWriter<TWrite> {
		public override string GetRuntimeReader(TargetPlatform targetPlatform) {
			return "RecrownedAthenaeum.ContentReaders.TextureAtlasDataReader, RecrownedAthenaeum";
		}

		protected override void Write(ContentWriter output, TWrite value) {
			// Arrays go out raw, each after its int length; the texture comes first, then the
			// atlas JSON, and the reader must follow the same order.
			output.Write(value.textureBytes.Length);
			output.Write(value.textureBytes);

			output.Write(value.textureAtlasDataBytes.Length);
			output.Write(value.textureAtlasDataBytes);
		}
	}
}
