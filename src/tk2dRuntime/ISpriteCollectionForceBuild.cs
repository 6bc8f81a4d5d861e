/*
 * Asks whether an object uses a sprite collection, then forces it to rebuild.
 */
using UnityEngine;

namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection( tk2dSpriteCollectionData spriteCollection );
		void ForceBuild();
	}
}
