namespace tk2dRuntime
{
	/// <summary>
	/// Provides a mechanism to force a build of a sprite collection prior to player build.
	/// </summary>
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Lets a build step check whether this object depends on the given collection.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        void ForceBuild();
    }
}
