// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named run of sprite frames at a frame rate, looped or played once.
[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Once;
}

// One frame of a clip: a sprite of a collection.
[System.Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}
