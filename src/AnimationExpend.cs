/*
 * Extension that stops any playing clip, starts the named one directly or by cross-fade, then sets
 * looping or play-once.
 */
using UnityEngine;
public static class AnimationExpend
{
	public static void PlayAnimation(this Animation ani,string name,bool loop,bool isCrossFade = false)
	{
		if(ani.isPlaying)
		    ani.Stop();
		if(!isCrossFade)
		{
		    ani.Play(name);
		}
		else
		{
			ani.CrossFade(name);
		}
		ani.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
	}
}
