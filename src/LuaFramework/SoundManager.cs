/*
 * Loads the clips named in the music XML into a cache keyed by name and plays them on two child
 * AudioSources, one for background music and one for effects. InitSoundMgr must run before any
 * play call. Each effect lowers the music volume while it plays and restores it afterwards, and
 * both players follow on/off flags and volume values kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaFramework {
    public class SoundManager : Manager {

        AudioSource bg_audio;

        /// <summary>
        /// Found on first use under the child named BackGroundAudio and cached.
        /// </summary>
        public AudioSource Bg_audio {
            get {
                if (bg_audio == null)
                {
                    bg_audio = transform.Find("BackGroundAudio").GetComponent<AudioSource>();
                }
                return bg_audio;
            }
        }

        AudioSource effect_audio;

        public AudioSource Effect_audio {
            get {
                if (effect_audio == null)
                {
                    effect_audio = transform.Find("EffectSoundAudio").GetComponent<AudioSource>();
                }
                return effect_audio;
            }
        }

        Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

        public void InitSoundMgr() {
            LoadClip(XMLLoad.GetAudioClip(ResManager.LoadXmlStr("music")));
        }

        void Add(string key, AudioClip value) {
            // The first clip loaded under a name wins, and null clips are skipped.
            if (sounds.ContainsKey(key) || value == null) return;
            sounds.Add(key, value);
        }


        private void LoadClip(string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                AudioClip clip = ResManager.LoadAsset<AudioClip>("audioclip_Asset", names[i]);
                Add(names[i], clip);
            }
           
        }

        public bool CanPlayBackSound()
        {
            // A missing key reads as 0, so music is on by default; any nonzero value turns it off.
            int on = PlayerPrefs.GetInt("LuaFramework_BackSound");
            return on == 0;
        }

        //是否允许播放
        public bool CanPlaySoundEffect()
        {
            int on = PlayerPrefs.GetInt("LuaFramework_SoundEffect");
            return on == 0;
        }

        //播放背景音乐
        public void PlayBgSound(string clipname)
        {
			// The volume is applied even when music is off; an unknown clip name throws
			// KeyNotFoundException at the lookup below.
			Bg_audio.volume = PlayerPrefs.GetFloat("BackGroud", 1);
			
            if (!CanPlayBackSound())
                return;

            Bg_audio.clip = sounds[clipname];
            Bg_audio.Play();
        }


        //停止背景
        public void StopBackSound()
        {
            Bg_audio.Stop();
        }


        //播放音效
        public void PlayEffectSound(string clipname, LuaFunction endfun = null)
        {
			Effect_audio.volume = PlayerPrefs.GetFloat("Other", 1);
            if (!CanPlaySoundEffect())
                return;

            StartCoroutine(PlayAudio(Effect_audio, sounds[clipname], endfun));
        }

        IEnumerator PlayAudio(AudioSource audio, AudioClip clip, LuaFunction fun)
        {
            audio.clip = clip;
            audio.Play();
            // Lowers the music to 70% of its saved volume while the effect plays, e.g. 0.5 becomes
            // 0.35.
            float temp = PlayerPrefs.GetFloat("BackGroud",1f);
            Bg_audio.volume = 0.7f * temp;
            yield return new WaitForSeconds(clip.length);
            // If another effect has started on the same source in the meantime, the music stays
            // lowered until that effect ends.
            if(!audio.isPlaying)
            {
				Bg_audio.volume = temp;
            }
            if (fun != null){
                // The Lua callback runs once the clip's length has passed, whether or not the
                // volume was restored.
                fun.Call();
            }
        }

        public void ExitSound(AudioSource source)
        {
            source.Stop();
        }

        /// <summary>
        /// 冲值窗口
        /// </summary>
        /// <param name="recharge"></param>
        public void HRecharge(string recharge)
        {
            Application.OpenURL(recharge);
        }

        void OnDestroy()
        {
            sounds = null;
        }
        
    }
}
