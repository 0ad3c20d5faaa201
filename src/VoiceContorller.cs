using UnityEngine;

/// <summary>
/// Click and refusal sounds, played through the sound-effect AudioSource on this object, so that
/// sound off silences them.
/// </summary>
public class VoiceContorller : MonoBehaviour
{
    public static VoiceContorller Instence = null;

    /// 点击音效
    public AudioClip m_DiJi;
    /// 不能使用音效
    public AudioClip m_NotCanUse;

    private AudioSource m_AudioSource;

    private void Awake()
    {
        Instence = this;
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlayDiJi()
    {
        m_AudioSource.PlayOneShot(m_DiJi);
    }

    public void PlayNotCanUse()
    {
        m_AudioSource.PlayOneShot(m_NotCanUse);
    }
}
