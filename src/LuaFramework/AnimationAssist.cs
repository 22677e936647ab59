/*
 * Runs a Lua function once at a chosen point of the clip now playing on an Animator layer. It adds
 * an AnimationEvent named AnimEvent at clip length times ratio, then replays the clip. For
 * example, ratio 0.5 on a 2-second clip fires at 1 second.
 */
using UnityEngine;
using LuaInterface;
namespace LuaFramework
{
	public class AnimationAssist : MonoBehaviour {
		private LuaFunction luafun;
		private Animator anim;
		public void CreatAnimEvent(float ratio,LuaFunction fun,int layerindex,int animindex)
		{
			anim  = gameObject.GetComponent<Animator> ();
			AnimationEvent animevent = new AnimationEvent ();
			luafun = fun;
			// animindex must be within the clips currently playing or blending on that layer.
			AnimationClip clip = anim.GetCurrentAnimatorClipInfo (layerindex) [animindex].clip;
			animevent.time = clip.length*ratio;
			animevent.functionName = "AnimEvent";
			// The clip is shared, so an AnimEvent added by an earlier call is taken off first.
			clip.events = System.Array.FindAll (clip.events, e => e.functionName != animevent.functionName);
			clip.AddEvent (animevent);
			anim.Play (clip.name);
		
		}
		public void AnimEvent()
		{
            if (luafun != null)
            {
                luafun.Call();
                // Releasing the function and clearing the field means a later firing of the event
                // does nothing until CreatAnimEvent is called again.
                luafun.Dispose();
                luafun = null;
            }
		}
	}
}
