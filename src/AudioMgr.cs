/*
 * Keeps one shared audio player for the game. On first use it loads every AudioClip from nine
 * Resources folders into a table keyed by clip name, then plays those clips through Unity
 * AudioSources that it creates as needed. Background music has one dedicated source. Voice sounds
 * and other effects each use their own growing pool, which reuses the first idle source and adds a
 * new GameObject only when every source is busy. Callers play a clip by name and sound type, and
 * stop sounds either by type or by clip name.
 */
using System.Collections.Generic;

public class AudioMgr
{
	/// <summary>
	/// Selects which source or pool Play and Stop use: the single background source, the voice
	/// pool, or the effects pool.
	/// </summary>
	public enum SOUND_TYPE{

		BackgroundMusic =0,
		ManSound,
		OtherSound 
	}

	/// <summary>
	/// Created on the first background request and reused after that, so a new track replaces
	/// whatever was playing.
	/// </summary>
	private UnityEngine.AudioSource backGroundMusic;

	public UnityEngine.AudioSource music;

	/// <summary>
	/// Pool for ManSound requests. It only grows: a source is added when none is idle, and sources
	/// leave the list only through DestroyAll.
	/// </summary>
	private List<UnityEngine.AudioSource> list_ManSound = new List<UnityEngine.AudioSource>();

	private List<UnityEngine.AudioSource> list_OtherSound = new List<UnityEngine.AudioSource>();

	/// <summary>
	/// The first clip registered under a name is the one kept.
	/// </summary>
	private Dictionary<string, UnityEngine.AudioClip> dict_Audio = new Dictionary<string, UnityEngine.AudioClip>();

	private static AudioMgr m_Instance = null;
	/// <summary>
	/// Builds the instance and loads every clip on the first call, so that first call pays the
	/// whole Resources loading cost.
	/// </summary>
	public static AudioMgr Instance(){
		if(m_Instance == null){
			m_Instance = new AudioMgr();
			m_Instance.InitAllResource();
		}
		return m_Instance;
	}	

	private void InitAllResource(){
		// Folders load in this order and AddAudioClip ignores repeated names, so a name found in
		// two folders resolves to the clip from the earlier folder.
		InitResourceWithPath(GameResourcePath.str_VendingMachineAudioPath);
		InitResourceWithPath(GameResourcePath.str_JuiceAudioPath);
		InitResourceWithPath(GameResourcePath.str_PlayerAudioPath);
		InitResourceWithPath(GameResourcePath.str_SuperMarketAudioPath);
		InitResourceWithPath(GameResourcePath.str_FairyFlossAudioPath);
		InitResourceWithPath(GameResourcePath.str_FireWorksAudioPath);
		InitResourceWithPath(GameResourcePath.str_MainGameAudioPath);
		InitResourceWithPath(GameResourcePath.str_CinemaAudioPath);
		InitResourceWithPath(GameResourcePath.str_GameRoomAudioPath);
	}

	private void InitResourceWithPath(string path)
	{
		// LoadAll returns every asset in the folder; only AudioClips are kept and other asset
		// types are skipped.
		UnityEngine.Object[] audioList = UnityEngine.Resources.LoadAll(path);
		for(int i =0;i<audioList.Length;i++){
			UnityEngine.Object aClip = audioList[i];
			if(aClip is UnityEngine.AudioClip)
			{
				UnityEngine.AudioClip item = audioList[i] as UnityEngine.AudioClip;
				AddAudioClip (item.name, item);
			}
		}

	}
    
    /// <summary>
    /// An existing name is left unchanged, so calling this again with a known name does not replace
    /// its clip.
    /// </summary>
    public void AddAudioClip(string name, UnityEngine.AudioClip clip)
	{
		if (!dict_Audio.ContainsKey(name))
		{
			dict_Audio.Add(name, clip); // 添加资源
		}
	}
	
	/// <summary>
	/// Plays the clip once at full volume through the effects pool; a null clip does nothing.
	/// </summary>
	public void Play(UnityEngine.AudioClip clip)
	{
		if (clip != null)
		{
			UnityEngine.AudioSource source = null;
			// Takes the first source that is not playing. If all sources are busy, or the pool is
			// empty, a new GameObject with its own source is added to the pool.
			for(int i =0;i<list_OtherSound.Count;i++){
				if(!list_OtherSound[i].isPlaying){
					source = list_OtherSound[i];
					break;
				}
			}
			if(source==null){
				UnityEngine.GameObject SoundObj = new UnityEngine.GameObject("otherSound");
				SoundObj.transform.localPosition = UnityEngine.Vector3.zero;
				source = SoundObj.AddComponent<UnityEngine.AudioSource>();
				list_OtherSound.Add(source);
			}
			if (source.clip != clip)
			{
				source.clip = clip;
			}
			source.loop = false;
			source.volume = 1;
			source.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
			source.Play();
		}
	}
	
	/// <summary>
	/// Returns the source the clip plays on, or null if that name was never loaded. The caller can
	/// keep the returned source to control it later.
	/// </summary>
	public UnityEngine.AudioSource Play(string name, SOUND_TYPE aType, bool isLoop)
	{
		UnityEngine.AudioClip clip = null;
		dict_Audio.TryGetValue(name, out clip);
		if(clip == null){
			return null;
		}

		switch(aType){
		case SOUND_TYPE.BackgroundMusic:
			// The clip is set and restarted on every call, even when it is the same track.
			if(backGroundMusic == null){
				UnityEngine.GameObject backgroundMobj=new UnityEngine.GameObject("backGroundMusic");
				backgroundMobj.transform.localPosition = UnityEngine.Vector3.zero;
				backGroundMusic = backgroundMobj.AddComponent<UnityEngine.AudioSource>();
			}
			backGroundMusic.clip = clip;
			backGroundMusic.loop = isLoop;
			backGroundMusic.volume = 1;
			backGroundMusic.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
			backGroundMusic.Play();
			return backGroundMusic;
		case SOUND_TYPE.ManSound:

			// Same reuse-or-create step as the effects pool, but in a separate list, so voice
			// sounds and effects never share a source.
			UnityEngine.AudioSource personSource = null;
			for(int i =0;i<list_ManSound.Count;i++){
				if(!list_ManSound[i].isPlaying){
					personSource = list_ManSound[i];
					break;
				}
			}
			if(personSource==null){
				UnityEngine.GameObject SoundObj = new UnityEngine.GameObject("manSound");
				SoundObj.transform.localPosition = UnityEngine.Vector3.zero;
				personSource = SoundObj.AddComponent<UnityEngine.AudioSource>();
				list_ManSound.Add(personSource);
			}
			if (personSource.clip != clip)
			{
				personSource.clip = clip;
			}
			personSource.clip = clip;
			personSource.loop = isLoop;
			personSource.volume = 1;
			personSource.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
			personSource.Play();
			return personSource;
		case SOUND_TYPE.OtherSound:
			UnityEngine.AudioSource source = null;
			for(int i =0;i<list_OtherSound.Count;i++){
				if(!list_OtherSound[i].isPlaying){
					source = list_OtherSound[i];
					break;
				}
			}
			if(source==null){
				UnityEngine.GameObject SoundObj = new UnityEngine.GameObject("otherSound");
				SoundObj.transform.localPosition = UnityEngine.Vector3.zero;
				source = SoundObj.AddComponent<UnityEngine.AudioSource>();
				list_OtherSound.Add(source);
			}
			if (source.clip != clip)
			{
				source.clip = clip;
			}
			source.loop = isLoop;
			source.volume = 1;
			source.rolloffMode = UnityEngine.AudioRolloffMode.Linear;
			source.Play();
			return source;
		default:
			return null;
		}
	}

	/// <summary>
	/// For voice and effects, only the first source in the pool with loop set is stopped; one-shot
	/// sounds are left to finish.
	/// </summary>
	public void Stop(SOUND_TYPE aType)
	{
		switch(aType){
		case SOUND_TYPE.BackgroundMusic:
			if(backGroundMusic != null){
				backGroundMusic.Stop();
			}
			break;
		case SOUND_TYPE.ManSound:
			for(int i =0;i<list_ManSound.Count;i++){
				if(list_ManSound[i].loop){
					list_ManSound[i].Stop();
					break;
				}
			}
			break;
		case SOUND_TYPE.OtherSound:
			for(int i =0;i<list_OtherSound.Count;i++){
				if(list_OtherSound[i].loop){
					list_OtherSound[i].Stop();
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// 停止当前音频
	/// </summary>
	/// <param name="audioName">Audio name.</param>
	public void Stop(string audioName )
	{
		// Stops at most one looping source in each pool whose clip name matches exactly;
		// non-looping sounds with that name keep playing.
		for(int i =0;i<list_OtherSound.Count;i++){
			if(list_OtherSound[i].loop && list_OtherSound[i].clip.name.Equals(audioName)){
				list_OtherSound[i].Stop();
				break;
			}
		}
		for(int i =0;i<list_ManSound.Count;i++){
			if(list_ManSound[i].loop && list_ManSound[i].clip.name.Equals(audioName)){
				list_ManSound[i].Stop();
				break;
			}
		}
	}

	/// <summary>
	/// Only drops references: sources already created are not destroyed here, and later Play calls
	/// build fresh ones. The clip table is kept.
	/// </summary>
	public void DestroyAll()
	{
		list_ManSound.Clear();
		list_OtherSound.Clear();
		backGroundMusic = null;
	}
}
