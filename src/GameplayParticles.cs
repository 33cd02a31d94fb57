/*
 * Plays and stops the gameplay scene's effects by id, mapping each EMITTER value to one serialized
 * field. Six of the values drive a ParticleSystem through Play and Stop. SNOW instead switches the
 * active state of a GameObject.
 */
using Cyvatix.Core;
using UnityEngine;

/// <summary>
/// ゲームプレイのシーン上に
/// 配置されるパーティクルシステム
/// </summary>
public class GameplayParticles : SingletonLocal<GameplayParticles>
{
    /// <summary>
    /// パーティクルシステムを発生させる
    /// オブジェクトのID
    /// </summary>
    public enum EMITTER
    {
        CONFETTI_01,
        CONFETTI_02,
        FLASH,
        SWEAT,
        PLUS_ONE,
        NICHOCI,
        /// <summary>
        /// SNOW is the only id backed by a GameObject rather than a ParticleSystem.
        /// </summary>
        SNOW
    }

    // 雪
    [SerializeField]
    private GameObject m_snow;

    // 紙吹雪
    [SerializeField]
    public ParticleSystem m_confetti1;

    // 紙吹雪2
    [SerializeField]
    public ParticleSystem m_confetti2;

    // ヒットフラッシュ
    [SerializeField]
    public ParticleSystem m_flash;

    // 汗
    [SerializeField]
    public ParticleSystem m_sweat;

    // プラスワン
    [SerializeField]
    public ParticleSystem m_plusOne;

    // ニチャニチャ
    [SerializeField]
    public ParticleSystem m_nichoci;

    // 雪
    private GameObject Snow
    {
        // This is the only read of m_snow, and only the SNOW branches use it.
        get { return this.m_snow; }
    }

    public void Play(EMITTER emitter)
    {
        switch (emitter)
        {
            case EMITTER.CONFETTI_01:
                // Calling Play on a system that is already running does not start a second
                // emission, so repeated calls are harmless.
                this.m_confetti1.Play();
                break;
            case EMITTER.CONFETTI_02:
                this.m_confetti2.Play();
                break;
            case EMITTER.FLASH:
                this.m_flash.Play();
                break;
            case EMITTER.SWEAT:
                this.m_sweat.Play();
                break;
            case EMITTER.PLUS_ONE:
                this.m_plusOne.Play();
                break;
            case EMITTER.NICHOCI:
                this.m_nichoci.Play();
                break;
            case EMITTER.SNOW:
                // Snow is turned on by activating its object, so it keeps showing until Stop(SNOW)
                // deactivates it. For a GameObject, .gameObject returns the same object.
                this.Snow.gameObject.SetActive(true);
                break;
            // An EMITTER value cast from an out-of-range integer, such as (EMITTER)7, falls
            // through here and does nothing.
            default:
                break;
        }
    }

    public void Stop(EMITTER emitter)
    {
        switch (emitter)
        {
            case EMITTER.CONFETTI_01:
                // The particle ids are stopped only while they are playing, so stopping an idle
                // effect is a no-op.
                if (this.m_confetti1.isPlaying)
                {
                    this.m_confetti1.Stop();
                }
                break;
            case EMITTER.CONFETTI_02:
                if (this.m_confetti2.isPlaying)
                {
                    this.m_confetti2.Stop();
                }
                break;
            case EMITTER.FLASH:
                if (this.m_flash.isPlaying)
                {
                    this.m_flash.Stop();
                }
                break;
            case EMITTER.SWEAT:
                if (this.m_sweat.isPlaying)
                {
                    this.m_sweat.Stop();
                }
                break;
            case EMITTER.PLUS_ONE:
                if (this.m_plusOne.isPlaying)
                {
                    this.m_plusOne.Stop();
                }
                break;
            case EMITTER.NICHOCI:
                if (this.m_nichoci.isPlaying)
                {
                    this.m_nichoci.Stop();
                }
                break;
            case EMITTER.SNOW:
                // Snow is deactivated without any check, and calling SetActive(false) on an
                // already inactive object changes nothing.
                this.Snow.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
} // class
