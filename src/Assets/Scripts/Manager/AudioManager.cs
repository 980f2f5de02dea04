/*
 * Plays the game's sound through two AudioSource components on one created GameObject: one loops
 * background music, the other plays single interface effects. OnInit must run before any other
 * method because it creates both sources. Clips are fetched from ObjectFactory by name, and
 * Destroy removes the GameObject together with both sources.
 */
using UnityEngine;
using Global;
using Global.GameEnum;
using View;


/// <summary>
/// 游戏内声音管理
/// </summary>
namespace Manager
{
    public class AudioManager : IBaseManager
    {
        private AudioSource _BgClip;
        private AudioSource _EffectClip;
        private GameObject _AudioSource;

        public AudioManager(GameFacade facade) : base(facade) { }

        /// <summary>
        /// The as cast yields null when the factory returns something that is not an AudioClip, so
        /// the source would then hold no clip.
        /// </summary>
        private AudioClip GetAudioClip(string name)
        {
            return ObjectFactory.GetInstance.GetTypeObject(name, ObjectType.Audio) as AudioClip;
        }

        public override void OnInit()
        {
            _AudioSource = new GameObject("_AudioManager");

            // A GameObject named _ScriptManager must already exist in the scene; otherwise Find
            // returns null and reading its transform throws.
            _AudioSource.transform.SetParent(GameObject.Find("_ScriptManager").transform);

            _BgClip = _AudioSource.AddComponent<AudioSource>();

            _EffectClip = _AudioSource.AddComponent<AudioSource>();

            _BgClip.clip = GetAudioClip(StaticAndConstData.AUDIO_BACKGROUND_MUSIC);

            _BgClip.playOnAwake = true;

            _BgClip.loop = true;

            _BgClip.Play();

            // Both volumes start at half; Unity keeps AudioSource volume in the 0 to 1 range.
            SetBgSoundSize(0.5f);

            SetEffectSoundSize(0.5f);
        }

        /// <summary>
        /// 播放界面声音
        /// </summary>
        public void PlayUIEffect(string name)
        {
            _EffectClip.playOnAwake = false;
            _EffectClip.loop = false;
            // There is only one effect source, so starting a new effect cuts off any effect still
            // playing.
            _EffectClip.clip = GetAudioClip(name);
            _EffectClip.Play();
        }

        /// <summary>
        /// 更改背景音
        /// </summary>
        /// <param name="name"></param>
        public AudioClip ChangeBackgroundMusic(string name)
        {
            _BgClip.clip = GetAudioClip(name);
            _BgClip.Play();
            return _BgClip.clip;
        }


        /// <summary>
        /// 设置音乐声音大小
        /// </summary>
        /// <param name="size"></param>
        public void SetBgSoundSize(float size)
        {
            _BgClip.volume = size;
        }

        /// <summary>
        /// 设置音效声音大小
        /// </summary>
        /// <param name="size"></param>
        public void SetEffectSoundSize(float size)
        {
            _EffectClip.volume = size;
        }

        public override void Destroy()
        {
            GameObject.Destroy(_AudioSource);
        }
    }
}
