/*
 * Plays sound effects from Resources clips, each on its own child object spawned from the sfx
 * prefab under this manager. Play(string) loads a clip by lowercased name on first use, caches its
 * source under that key and reuses it afterwards, while Stop(string) affects only sources already
 * cached. Awake must run before any Play, since it loads the prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class NxSoundMgr : MonoBehaviour {

  private Transform idPosition;
  private GameObject sfxPrefab;
  public AudioSource aqs;
  // The source of the last effect that Play(string) started, kept so a caller can stop that track.
  public AudioSource ReservationSoundTrack;
  /// <summary>
  /// Keys are lowercased names, and a failed load is not cached, so it is retried on every call.
  /// </summary>
  private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
  private void Awake () {
    idPosition = GetComponent<Transform>();
    sfxPrefab = Resources.Load("Prefabs/sfx") as GameObject;
  }

  private AudioSource GetSoundSource(string sound) {
    sound = sound.ToLower();
    AudioSource source;
    if(sources.TryGetValue(sound, out source)) {
      return source;
    }
    string str = "SFX/" + sound;
    AudioClip clip = Resources.Load(str, typeof(AudioClip)) as AudioClip;
    if (clip != null) {
      GameObject go =
        Instantiate(sfxPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      go.transform.parent = idPosition;
      go.name = sound;
      source = go.GetComponent<AudioSource>();
      source.clip = clip;
      sources.Add(sound,source);
      return source;
    }
    return null;
  }

  /// <summary>
  /// Reuses an existing object named "_SoundMgr" before instantiating one, so repeated calls return
  /// the same manager.
  /// </summary>
  public static NxSoundMgr CreateObject(){
    GameObject go = GameObject.Find("_SoundMgr");
    if(go == null){
      GameObject prefab = Resources.Load("Prefabs/_SoundMgr") as GameObject;
      GameObject new_go = Instantiate(prefab) as GameObject;
      new_go.name = "_SoundMgr";
      return new_go.GetComponent<NxSoundMgr>();
    }
    return go.GetComponent<NxSoundMgr>();
  }

  public bool Play (string sound) {
    AudioSource source = GetSoundSource(sound);
    if (source != null) {
      source.Play();
      ReservationSoundTrack = source;
      return true;
    }
    return false;
  }
  /// <summary>
  /// The sound argument is ignored, and every call reuses one source, so a new clip cuts off the
  /// previous one.
  /// </summary>
  public void  Play (string sound, AudioClip clip) {
    if (aqs==null) {
      GameObject go =
        Instantiate(sfxPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      go.transform.parent = idPosition;
      go.name = "1000";
      aqs = go.GetComponent<AudioSource>();
    }
    aqs.clip = clip;
    aqs.Play();
  }
  public void Stop (string sound) {
    sound = sound.ToLower();
    AudioSource source;
    if(sources.TryGetValue(sound, out source)) {
      source.Stop();
    }
  }
}
