/*
 * Lets an object report whether it depends on a given sprite collection and rebuild itself on
 * request.
 */
using UnityEngine;

#pragma warning disable 0219
namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Returns true when this object uses the passed collection, pairing with ForceBuild for
        /// dependents.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        /// <summary>
        /// Rebuilds the implementing object; takes no arguments and returns nothing.
        /// </summary>
        void ForceBuild();
    }
}
#pragma warning restore 0219
