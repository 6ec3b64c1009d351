/*
 * Read-only contract for a skin: resolve named colors and atlas regions, draw a region tinted by a
 * named color, and fetch definitions by module type and optional name. Skin implements it
 * directly, and MergedSkin implements it by asking two skins in turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RecrownedAthenaeum.SpecialTypes;
using RecrownedAthenaeum.UI.Skin.Definitions;
using System;

namespace RecrownedAthenaeum.UI.Skin
{
	public interface ISkin
	{
		Texture2D CursorTexture { get; }
		void Draw(string regionName, string color, SpriteBatch batch, Rectangle destination, float rotation = 0, Vector2 origin = default(Vector2));
		Color GetColor(string name);
		TextureAtlas.Region GetTextureAtlasRegion(string name);
		ISkinDefinitionData ObtainDefinition(string definitionName, Type type);
		ISkinDefinitionData ObtainDefinition(Type type);
		T ObtainDefinition<T>(string definitionName, Type type) where T : ISkinDefinitionData;
		T ObtainDefinition<T>(Type type) where T : ISkinDefinitionData;
	}
}
