/*
 * Serializes the processed nine-patch package into compiled content and names the runtime reader
 * that loads it.
 */
using TWrite = RecrownedAthenaeum.Pipeline.NinePatch.NinePatchProcessor.Package;

using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace RecrownedAthenaeum.Pipeline.NinePatch {
	[ContentTypeWriter]
	class NinePatchWriter : ContentTypeWriter<TWrite> {
		public override string GetRuntimeReader(TargetPlatform targetPlatform) {
			return "RecrownedAthenaeum.ContentReaders.NinePatchDataReader, RecrownedAthenaeum";
		}

		protected override void Write(ContentWriter output, TWrite value) {
			// Each array is written raw, so its int length goes first; the reader must take the
			// texture, then the data, in this order.
			output.Write(value.textureBytes.Length);
			output.Write(value.textureBytes);

			output.Write(value.ninePatchDataBytes.Length);
			output.Write(value.ninePatchDataBytes);
		}
	}
}
