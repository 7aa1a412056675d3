/*
 * Wraps one AudioSource to load, play, pause, resume and fade music. Clips come either from file
 * URLs through WWW coroutines or from asset bundles through LoadAssetBundleData, whose callback
 * SoundAssetLoad caches each clip in soundCache under soundName. isLoad reports clipReady, which
 * the loaders set after assigning a clip. playLength is taken from the clip or from SetPlayTime,
 * and CheckPlayTime compares it with the play position. isLoadingBundle and playWhenLoaded track a
 * bundle load in progress and can defer playback until that load finishes.
 */
using UnityEngine;
using System.Collections;

public class audio_play : MonoBehaviour {

    public float idPosition ;
    public GameObject[] flg;
    private string soundName ;
    private float[] sampleBuffer = new float[j.SelectionStream.ShowForm( 120866 )] ;
    private float playLength ;
    private bool checkEnd ;
    private bool nomoreEndCheck ;
    private float basePlayTime = j.SelectionStream.gpp( 120870 );
    public string fll = string.Empty ;
    public bool clipReady ;
    /// <summary>
    /// loadedSoundName starts at this looked-up value, and later comparisons against the same value
    /// tell whether any bundle clip has been loaded yet.
    /// </summary>
    private string loadedSoundName = j.PaneLoader.ShowForm( 181570 ) ;
    private System.Collections.Generic.Dictionary< string, AudioClip> soundCache = new System.Collections.Generic.Dictionary<string, AudioClip>();
    private LoadAssetBundleData assetLoader ;

    public AudioSource audioSource ;
    /// <summary>
    /// loadingId holds the NetLoadScript loadingCount seen when the waiting screen was shown, so
    /// SoundAssetLoad hides only the screen that this component opened.
    /// </summary>
    private int loadingId = j.SelectionStream.ShowForm( 120874 );
    private NetLoadScript netLoader ;
    private string soundFileName = string.Empty;
    public bool isLoadingBundle;
    public bool playWhenLoaded;

    //sound
    private float[] spectrum = new float[ j.SelectionStream.ShowForm( 120886 )];


    public int flu = j.SelectionStream.ShowForm( 120878 );
    public int flv = j.SelectionStream.ShowForm( 120882 );
    public float flx;
    public bool _isPause;           // set when a play restarts (GamePlay.RestartGame)

    public void SetNomoreEndCheck()
    {
        nomoreEndCheck = j.SelectionStream.ShowForm( 120766 ) != 0;
    }
    public bool GetNomoreEndCheck()
    {
        return nomoreEndCheck;
    }
    public void SetCheckEnd()
    {
        checkEnd = j.SelectionStream.ShowForm( 120770 ) != 0;
    }
    public bool GetCheckEnd()
    {
        return checkEnd;
    }

    void Start()
    {
        // The default end point is basePlayTime plus a looked-up offset; a loaded clip's length or
        // SetPlayTime replaces it later.
        playLength = basePlayTime + j.SelectionStream.gpp( 120774 );

        for( int i = j.SelectionStream.ShowForm( 120778 ); i < j.SelectionStream.ShowForm( 120790 ); i += j.SelectionStream.ShowForm( 120786 ) )
        {
            sampleBuffer[i] = j.SelectionStream.gpp( 120782 );
        }

    }

    public void StartSound( string datadir , string fname )
    {
        soundName = datadir + j.PaneLoader.ShowForm( 181555 ) ;
        soundFileName = fname;

        StartCoroutine(soundLodePlay());
    }
    public void SetPlayTime( float playtime )
    {
        playLength = playtime;
    }


    // -----------------------------------------------------------------
    // 서서히 꺼지거나 혹은 서서히 켜지는 부분
    // -----------------------------------------------------------------
    enum Fade
    {
        idPosition = 0,
        nameEnabled = 1
    }
    /// <summary>
    /// Fades audioSource's volume between two levels chosen by fadeType, then stops the source once the
    /// loop exits.
    /// </summary>
    IEnumerator FadeAudio( float timer , Fade fadeType )
    {
        float startVolume = ( fadeType == Fade.idPosition ) ? j.SelectionStream.gpp( 130267 ) : j.SelectionStream.gpp( 130271 );
        float endVolume = ( fadeType == Fade.idPosition ) ? j.SelectionStream.gpp( 130275 ) : j.SelectionStream.gpp( 130279 );
        float progress = j.SelectionStream.gpp( 130283 );
        // progress rises by step for each second of frame time, so the fade's length is
        // proportional to timer.
        float step = ( j.SelectionStream.gpp( 130287 ) / timer );

        while( progress <= j.SelectionStream.gpp( 130295 ) )
        {
            progress += step * Time.deltaTime;
            // Mathf.Lerp clamps progress to 0..1, so an overshoot on the last frame still lands
            // exactly on endVolume.
            audioSource.volume = Mathf.Lerp( startVolume , endVolume , progress );
            // The wait is only a fraction of one frame's time, so in practice the loop advances
            // about once per frame.
            yield return new WaitForSeconds( step * Time.deltaTime );
        }

        if( progress > j.SelectionStream.gpp( 130299 ) )
        {
            audioSource.Stop();
        }



    }
    public void StartFade( float time, bool fadeOut )
    {
        if( fadeOut )
        {
            StartCoroutine( FadeAudio( time, (Fade)j.SelectionStream.ShowForm( 120794 ) ) );
        }
        else
        {
            StartCoroutine( FadeAudio( time, (Fade)j.SelectionStream.ShowForm( 120798 ) ) );
        }
    }

    // -----------------------------------------------------------------
    // AudioSource 플레이 중 끝에 도달 했는지 체크
    // -----------------------------------------------------------------
    public void CheckPlayTime()
    {
        // Once the play position reaches playLength, nomoreEndCheck is set; the guard keeps the
        // setter from running again while the flag is already true.
        if( audioSource.time >= playLength )
        {
            if( !GetNomoreEndCheck() )
            {
                SetNomoreEndCheck();
            }
        }
    }

    public void StartSoundAsset( string filename )
    {
        int endPos = filename.LastIndexOf( (char)j.SelectionStream.ShowForm( 120802 ) );
        // soundName is both the cache key and the asset name inside the bundle. It is cut from
        // filename using the last separator's position as the length, so a filename without that
        // character gives -1 and Substring throws.
        soundName  = filename.Substring( j.SelectionStream.ShowForm( 120806 ) , endPos );

        // Clearing netLoader makes SoundAssetLoad leave the waiting screen alone for loads started
        // here, since no screen was shown for them.
        netLoader = null;

        AudioClip prefab;
        if( soundCache.TryGetValue( soundName, out prefab ) )
        {
            AudioClip newSpawn =  prefab;
            audioSource.clip = newSpawn;
            clipReady = j.SelectionStream.ShowForm( 120810 ) != 0;
            playLength = audioSource.clip.length;
            loadedSoundName = soundName;
        }
        else
        {
            if (assetLoader == null)
            {
                assetLoader = new LoadAssetBundleData();
            }

            // Dropping the previous clip's entry before a new load keeps the cache from growing
            // with each bundle clip; the comparison with the starting value skips this before the
            // first load.
            if( loadedSoundName.CompareTo( j.PaneLoader.ShowForm( 181570 ) ) != 0 )
            {
                UnloadSoundAsset(loadedSoundName);
            }
            // isLoadingBundle is set while the bundle loads and reset in SoundAssetLoad.
            isLoadingBundle = j.SelectionStream.ShowForm( 120814 ) != 0;
            StartCoroutine(assetLoader.Load(filename, SoundAssetLoad));
        }
    }


    /// <summary>
    /// Like StartSoundAsset, but waits fDelayTime, shows the waiting screen, clears the whole cache
    /// and then loads; the clip plays as soon as it arrives because playWhenLoaded is set.
    /// </summary>
    public void StartSoundAsset2( string filename ,  float fDelayTime )
    {
        int endPos = filename.LastIndexOf((char)j.SelectionStream.ShowForm(120818));
        soundName  = filename.Substring( j.SelectionStream.ShowForm(120822), endPos );

        isLoadingBundle = j.SelectionStream.ShowForm( 120826 ) != 0;
        playWhenLoaded = j.SelectionStream.ShowForm( 120830 ) != 0;
        clipReady = j.SelectionStream.ShowForm( 120834 ) != 0;
        StartCoroutine( CoProc_StartSoundAsset( filename, LoadSoundAsset2 , fDelayTime ) );
    }

    void LoadSoundAsset2( string filename )
    {
        // CoProc_StartSoundAsset creates assetLoader before calling this, but a load that completes
        // during its final delay discards it: its clip is then used, and only a missing one is loaded.
        if( assetLoader == null )
        {
            if( soundCache.ContainsKey( soundName ) )
            {
                return;
            }
            assetLoader = new LoadAssetBundleData();
        }
        StartCoroutine(assetLoader.Load(filename, SoundAssetLoad));
    }

    private delegate void m_ExcuteCall(string filename);
    IEnumerator CoProc_StartSoundAsset( string filename , m_ExcuteCall func , float fDelayTime )
    {
        yield return new WaitForSeconds(fDelayTime);
        //멀티 다운로드 중일 경우 대기화면 표시 해주기
        var nUi = GameObject.Find(j.PaneLoader.ShowForm(28207)) as GameObject;
        if(nUi != null)
        {
            netLoader = nUi.GetComponent<NetLoadScript>();
            if(netLoader)
            {
                if(netLoader.messageLabel != null)
                {
                    netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(130327)));
                    // The count is recorded only when a message label exists. SoundAssetLoad
                    // compares it with loadingCount later, so a newer waiting screen opened by
                    // another load is not closed by this one.
                    loadingId = netLoader.loadingCount;
                }
            }
        }
        yield return new WaitForSeconds(j.SelectionStream.gpp(130331));


        // Clearing the cache also detaches the current clip from audioSource, so nothing keeps playing a
        // clip whose bundle is about to be replaced.
        UnloadAllSoundAsset();
        clipReady = j.SelectionStream.ShowForm( 130339 ) != 0;
        if( assetLoader == null )
        {
            assetLoader = new LoadAssetBundleData();
        }
        if( loadedSoundName.CompareTo( j.PaneLoader.ShowForm( 181570 ) ) != 0 )
        {
            UnloadSoundAsset(loadedSoundName);
        }

        yield return new WaitForSeconds(j.SelectionStream.gpp(130343));

        // func runs only after both waits, the full cache clear and the loader setup; for
        // StartSoundAsset2 it is LoadSoundAsset2.
        func(filename);
    }

    void UnloadSoundAsset( string key )
    {
        // Dictionary.Remove returns false for a missing key instead of throwing, so unloading a
        // name that is not cached has no effect.
        soundCache.Remove( key );
    }

    public void UnloadAllSoundAsset()
    {
        soundCache.Clear();
        audioSource.clip = null;
    }

    void SoundAssetLoad(WWW www)
    {
        // 대기화면 없애기
        if(netLoader != null)
        {
            if(netLoader.isLoading && netLoader.loadingCount == loadingId)
            {
                netLoader.Net_LoadingOFF();
            }

        }


        // The bundle must contain an AudioClip named soundName; if Load returns null, reading
        // clip.length throws. soundCache.Add throws on a key already present, which can happen if
        // two loads for the same name overlap.
        if (www.assetBundle != null)
        {
            AudioClip prefab = www.assetBundle.Load(soundName, typeof(AudioClip)) as AudioClip;
            audioSource.clip = prefab;
            audioSource.time = j.SelectionStream.gpp(120838);
            clipReady = j.SelectionStream.ShowForm( 120842 ) != 0;
            playLength = audioSource.clip.length;
            soundCache.Add( soundName , prefab);
            loadedSoundName = soundName;

            System.GC.Collect();
            www.assetBundle.Unload(j.SelectionStream.ShowForm( 120846 ) != 0);
        }

        if (assetLoader != null)
        {
            assetLoader = null;
        }

        // Play is triggered here even when the bundle was null; audioSource then keeps whatever
        // clip it held, which is none after UnloadAllSoundAsset.
        if (playWhenLoaded)
        {
            audioSource.Play();
            playWhenLoaded = j.SelectionStream.ShowForm( 120850 ) != 0;
        }

        isLoadingBundle = j.SelectionStream.ShowForm( 120854 ) != 0;
    }

    // -----------------------------------------------------------------
    // 음악파일 로딩
    // -----------------------------------------------------------------
    public void StartSound_JDH( string datadir_fname )
    {
        string soundFile = string.Empty;

        soundFile = j.PaneLoader.ShowForm( 23130 ) + datadir_fname;

        StartCoroutine(soundLoadJDH( soundFile ));

    }
    public void StartSound_SHJ( string datadir_fname , float vol )
    {
        string soundFile = string.Empty;

        soundFile = j.PaneLoader.ShowForm( 23130 ) + datadir_fname;

        StartCoroutine(soundLoadSHJ( soundFile , vol ));

    }

    IEnumerator soundLoadJDH( string soundFile )
    {
        WWW www = new WWW(soundFile);

        // progress is logged right after the request is created and before the yield, so it shows
        // the state at the start of the download.
        GlobalData.Log( j.PaneLoader.ShowForm( 185870 ) + www.progress );

        yield return www;

        audioSource.clip = www.audioClip;
        audioSource.panLevel = j.SelectionStream.gpp( 130375 );

        clipReady = j.SelectionStream.ShowForm( 130379 ) != 0;
        playLength = audioSource.clip.length;
    }

    IEnumerator soundLoadSHJ( string soundFile , float vol )
    {
        WWW www = new WWW(soundFile);

        GlobalData.Log( j.PaneLoader.ShowForm( 185870 ) + www.progress );

        yield return www;

        audioSource.clip = www.audioClip;
        audioSource.panLevel = j.SelectionStream.gpp( 130407 );

        clipReady = j.SelectionStream.ShowForm( 130411 ) != 0;
        playLength = audioSource.clip.length;

        // Yielding a WWW resumes the coroutine only after the download finishes, so isDone holds
        // here. The clip then starts at once at the looked-up time with volume vol.
        if( www.isDone )
        {
            timeSetAndPlay( j.SelectionStream.gpp( 130415 ) ,  vol );
        }
    }

    IEnumerator soundLodePlay()
    {
        string soundFile = j.PaneLoader.ShowForm( 23130 ) + soundName + soundFileName;
        GlobalData.Log( j.PaneLoader.ShowForm( 185889 ) + soundFile );
        WWW www = new WWW(soundFile);
        yield return www;
        audioSource.clip = www.audioClip;
        GlobalData.Log( j.PaneLoader.ShowForm( 185958 ) + www.audioClip.length );
        GlobalData.Log( j.PaneLoader.ShowForm( 186005 ) + soundFile + j.PaneLoader.ShowForm( 186072 ) );
        GlobalData.Log(audioSource.clip.frequency);
        clipReady = j.SelectionStream.ShowForm( 130443 ) != 0;
    }
    // -----------------------------------------------------------------

    // 재생시간을 설정하고, 바로 플레이 - 시간이 지난 음악을 로딩할때
    public void timeSetAndPlay( float playtime,float vol )
    {
        // Seeking before Play makes playback begin at playtime rather than at the start of the
        // clip.
        audioSource.time = playtime;
        audioSource.Play();
        audioSource.volume = vol;
        clipReady = j.SelectionStream.ShowForm( 120858 ) != 0;
    }
    // -----------------------------------------------------------------
    public float audioSpectrum()
    {
        return spectrum[j.SelectionStream.ShowForm( 120862 )];
    }
    public bool isPlay()
    {
        return audioSource.isPlaying;
    }
    public bool isLoad()
    {
        return clipReady;
    }
    public void Stop()
    {
        // AudioSource.Stop rewinds the source, so the position is saved in flx first; stop_re_play
        // seeks back to it before playing again.
        flx = audioSource.time;
        audioSource.Stop();
    }
    public void stop_re_play()
    {
        audioSource.time = flx;
        audioSource.Play();
    }
    public float length()
    {
        // This reads the clip directly, so it throws NullReferenceException while audioSource has
        // no clip, for example after UnloadAllSoundAsset.
        return audioSource.clip.length;
    }

    public void PlayOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot( clip );
    }
}
