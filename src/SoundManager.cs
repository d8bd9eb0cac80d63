using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it, the one that also plays the music.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioClip hornClip, wiperClip, vehicleStartClip, buttonClickClip;

    public void CarHorn()
    {
        GetComponent<AudioSource>().PlayOneShot(hornClip);
    }

    public void Wiper()
    {
        GetComponent<AudioSource>().PlayOneShot(wiperClip);
    }

    public void Play(GameManager.SoundState sound)
    {
        GetComponent<AudioSource>().PlayOneShot(sound == GameManager.SoundState.VEHICLESTARTSOUND ? vehicleStartClip : buttonClickClip);
    }
}
