/*
 * Marks skin data and reports the module type Skin files it under.
 */
using System;

namespace RecrownedAthenaeum.UI.Skin.Definitions
{
	public interface ISkinDefinitionData
	{
		Type UIModuleType { get; }
	}
}
