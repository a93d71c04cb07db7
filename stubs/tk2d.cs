// Stand-in for 2D Toolkit (Unikron's sprite library): the sprite animator plays a named clip of its
// sprite collection; the collection itself is art, and missing.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	string current;
	public bool IsPlaying(string clipName) { return current == clipName; }
	public void Play(string clipName)
	{
		current = clipName;
		Engine.Log("anim " + name + " play " + clipName);
	}
}
