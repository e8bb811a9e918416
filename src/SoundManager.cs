/*
 * Plays looping background music with crossfades, using two AudioSources added to this object.
 * Play makes the source that is not current the new current one and fades it in, while Stop fades
 * the previous one out. The running fade coroutines are kept in fields so a new Play or
 * StopImmediately can cancel them first. The normal and fever tracks are looked up by name in a
 * dictionary built on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    #region 定数
    private const string normalBGMName = "Normal";
    private const string feverBGMName = "Fever";
    #endregion

    #region 変数
    /// <summary>
    /// The source currently fading in or playing; null before the first Play and after
    /// StopImmediately.
    /// </summary>
    public AudioSource CurrentAudioSource;
    private List<AudioSource> AudioSources;
    private Dictionary<string, AudioClip> AudioClipDict;
    public AudioClip tapAudio;
    public AudioClip normalBGM;
    public AudioClip feverBGM;
    #endregion

    #region ユーザ制御
    /// <summary>
    /// BGMの音量
    /// </summary>
    [Range(0, 1)]
    public float TargetVolume = 1;

    /// <summary>
    /// パターン切り替え時のフェード時間
    /// </summary>
    public float TimeToFade = 2;

    /// <summary>
    /// クロスフェードの比率
    /// </summary>
    [Range(0, 1)]
    public float CrossFadeRatio = 1;
    #endregion

    #region プロパティ
    /// <summary>
    /// サブのAudioSource
    /// </summary>
    public AudioSource SubAudioSource
    {
        // Returns the first source that is not current; with no current source, that is simply the
        // first one.
        get
        {
            if (AudioSources == null)
            {
                return null;
            }

            foreach (AudioSource audio in AudioSources)
            {
                if (audio != CurrentAudioSource)
                {
                    return audio;
                }
            }
            return null;
        }
    }
    #endregion

    #region モノビヘイビャの関数
    public void Start()
    {
        // Play also initialises, so it works even if it is called before Start.
        if (AudioClipDict == null)
        {
            PrepareAudioSetting();
        }
    }
    #endregion

    #region コンストラクタ
    public SoundManager()
    {
    }
    #endregion

    #region プライベート関数
    //オーディオの準備をする関数
    private void PrepareAudioSetting()
    {
        AudioSources = new List<AudioSource>();
        AudioSources.Add(gameObject.AddComponent<AudioSource>());
        AudioSources.Add(gameObject.AddComponent<AudioSource>());

        foreach (AudioSource audio in AudioSources)
        {
            audio.playOnAwake = false; // 起動時には再生しない
            // Starting at zero lets the first fade-in begin from silence.
            audio.volume = 0; // ボリュームを小さくしておく
            audio.loop = true; // ループ再生
        }

        // 各BGMをDictionaryに登録しておく
        AudioClipDict = new Dictionary<string, AudioClip>();
        AudioClipDict.Add(normalBGMName, normalBGM);
        AudioClipDict.Add(feverBGMName, feverBGM);
    }

    /// <summary>
    /// 通常BGMを再生する
    /// </summary>
    public void PlayNormalBGM()
    {
        Play(normalBGMName);
    }
    /// <summary>
    /// フィーバーBGMを再生する
    /// </summary>
    public void PlayFeverBGM()
    {
        Play(feverBGMName);
    }

    /// <summary>
    /// クロスフェードでの再生を行う
    /// </summary>
    /// <param name="bgmName">再生するBGM名</param>
    private void Play(string bgmName)
    {
        // 初期化処理がされていなければ初期化を行う
        if (AudioClipDict == null)
        {
            PrepareAudioSetting();
        }

        // 指定された名前のBGMがDictionaryに存在しなければエラー。キーの存在確認
        if (!AudioClipDict.ContainsKey(bgmName))
        {
            Debug.LogError(string.Format("BGM名[{0}]が見つかりません。", bgmName));
            return;
        }

        // 現在のオーディオソースが今登録しようとしているものと同じならば何もしない
        if (CurrentAudioSource != null && CurrentAudioSource.clip == AudioClipDict[bgmName])
        {
            return;
        }

        // 再生前にそのオーディオを消しておく　→　タイミングによってはフェードアウトを止めたい場合も
        stopFadeOut();
        stopFadeIn();
        // Stop starts fading out the source that is still current, before the switch below.
        Stop();

        // フェード開始時間までどれくらい待機するか
        float delay = TimeToFade * (1 - CrossFadeRatio);

        // フェードイン開始
        CurrentAudioSource = SubAudioSource;
        CurrentAudioSource.clip = AudioClipDict[bgmName];
        // The fade starts from the source's present volume, so a source interrupted while fading
        // out resumes from its partial level.
        fadeInCoroutine = fadeIn(CurrentAudioSource, TimeToFade, CurrentAudioSource.volume, TargetVolume, delay);
        StartCoroutine(fadeInCoroutine);
    }
    /// <summary>
    /// フェードアウトで停止
    /// </summary>
    public void Stop()
    {
        if (CurrentAudioSource != null)
        {
            fadeOutCoroutine = fadeOut(CurrentAudioSource, TimeToFade, CurrentAudioSource.volume, 0);
            StartCoroutine(fadeOutCoroutine);
        }
    }
    /// <summary>
    /// 即時停止
    /// </summary>
    public void StopImmediately()
    {
        // Fades still running are stopped too, so none of them changes a source afterwards.
        stopFadeIn();
        stopFadeOut();
        foreach (AudioSource audio in AudioSources)
        {
            audio.Stop();
        }
        // Cleared so the next Play treats no track as current.
        CurrentAudioSource = null;
    }
    /// <summary>
    /// フェードインを行う
    /// </summary>
    private IEnumerator fadeIn(AudioSource bgm, float timeToFade, float fromVolume, float toVolume, float delay)
    {
        // ディレイがあれば待機する
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // フェードイン開始
        float startTime = Time.time;
        // Playback begins only after the delay, at the fromVolume level.
        bgm.Play();
        while (true)
        {
            float spentTime = Time.time - startTime;
            // Once the fade time has passed, the target volume is set exactly and the stored
            // coroutine is cleared.
            if (spentTime > timeToFade) //時間経過でフェードを終了
            {
                bgm.volume = toVolume;
                fadeInCoroutine = null;
                break;
            }

            // 現在の音量比を求めて音量を徐々に変更させる
            float rate = spentTime / timeToFade; // 0~1で音量比を求める
            float vol = Mathf.Lerp(fromVolume, toVolume, rate);
            bgm.volume = vol;
            yield return null;
        }
    }
    /// <summary>
    /// フェードアウトで停止
    /// </summary>
    private IEnumerator fadeOut(AudioSource bgm, float timeToFade, float fromVolume, float toVolume)
    {
        float startTime = Time.time;
        while (true)
        {
            float spentTime = Time.time - startTime;
            if (spentTime > timeToFade) //時間経過でフェードを終了
            {
                bgm.volume = toVolume;
                // The source stops only after it reaches the target volume.
                bgm.Stop(); // 再生を停止する
                fadeOutCoroutine = null;
                break;
            }

            // 現在の音量比を求めて音量を徐々に変更させる
            float rate = spentTime / timeToFade; // 0~1で音量比を求める
            float vol = Mathf.Lerp(fromVolume, toVolume, rate);
            bgm.volume = vol;
            yield return null;
        }
    }
    // Coroutineの停止処理
    private void stopFadeIn()
    {
        if(fadeInCoroutine != null)
        {
            // StopCoroutine needs the same IEnumerator that was passed to StartCoroutine, hence
            // the stored fields.
            StopCoroutine(fadeInCoroutine);
        }
        fadeInCoroutine = null;
    }
    private void stopFadeOut()
    {
        if (fadeOutCoroutine != null)
        {
            StopCoroutine(fadeOutCoroutine);
        }
        fadeOutCoroutine = null;
    }
    #endregion

    #region フェードインとアウトの処理
    //フェードアウトを管理
    IEnumerator fadeOutCoroutine;
    //フェードインを管理
    IEnumerator fadeInCoroutine;
    #endregion
}
