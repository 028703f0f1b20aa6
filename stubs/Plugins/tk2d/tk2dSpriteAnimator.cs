// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays its clips by name on the sprite beside it and reports when a clip completes.
using System;
using UnityEngine;

/// <summary>
/// Plays a clip chosen by name or default id, stepping frames by elapsed time times fps onto the
/// sprite beside it; a looping clip with frames wraps, others stop and raise AnimationCompleted.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public int defaultClipId;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;

	public void Play()
	{
		Play(defaultClipId >= 0 && defaultClipId < clips.Length ? clips[defaultClipId] : null);
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = null;
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i] != null && clips[i].name == name)
			{
				clip = clips[i];
				break;
			}
		}
		// A clip missing from the library stands for missing art: a blank clip of no frames,
		// played once.
		if (clip == null)
		{
			clip = new tk2dSpriteAnimationClip();
			clip.name = name;
		}
		Play(clip);
	}

	void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
		{
			clip = new tk2dSpriteAnimationClip();
		}
		currentClip = clip;
		clipTime = 0f;
		playing = true;
		ShowFrame(0);
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		clipTime += Time.deltaTime;
		int frameCount = currentClip.frames == null ? 0 : currentClip.frames.Length;
		int frame = currentClip.fps > 0f ? (int)(clipTime * currentClip.fps) : frameCount;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop && frameCount > 0)
		{
			ShowFrame(frame % frameCount);
			return;
		}
		if (frame < frameCount)
		{
			ShowFrame(frame);
			return;
		}
		playing = false;
		if (AnimationCompleted != null)
		{
			AnimationCompleted(this, currentClip);
		}
	}

	void ShowFrame(int frame)
	{
		if (currentClip.frames == null || frame >= currentClip.frames.Length)
		{
			return;
		}
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		tk2dSpriteAnimationFrame f = currentClip.frames[frame];
		if (sprite != null && f != null)
		{
			if (f.spriteCollection != null)
			{
				sprite.Collection = f.spriteCollection;
			}
			sprite.SetSprite(f.spriteId);
		}
	}
}
