/*
 * Plays a one-shot battle sound. The kind and index pick a clip name, the clip is loaded from
 * Resources, and it plays at a point, or at the origin when no point is given.
 */
using UnityEngine;

/// <summary>
/// 戰鬥音效種類
/// </summary>
public enum eBattleAudioStatus
{
    Battle,
    BulletHit,
    BulletTrigger,
}

/// <summary>
/// 戰鬥音效
/// </summary>
public enum eBattleAudioBattle
{
    Death,
    SkillsFly,
    Btn,
}

/// <summary>
/// 子彈音效，順序同子彈種類
/// </summary>
public enum eBattleAudioBullet
{
    General,
    Laser,
    Thunder,
}

/// <summary>
/// 音效控制
/// </summary>
public class AudioManager
{
    public static AudioManager instance = new AudioManager();

    public void Play(eBattleAudioStatus status, int index)
    {
        Play(status, index, Vector3.zero);
    }

    /// <summary>
    /// 依種類與編號讀取音效並在指定位置播放
    /// </summary>
    public void Play(eBattleAudioStatus status, int index, Vector3 pos)
    {
        // Every kind other than Battle uses the bullet names: BulletHit with index 1 gives
        // Audio/BulletHit/Laser.
        string clipName = status == eBattleAudioStatus.Battle ? ((eBattleAudioBattle)index).ToString() : ((eBattleAudioBullet)index).ToString();
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(string.Format("Audio/{0}/{1}", status, clipName)), pos);
    }
}
