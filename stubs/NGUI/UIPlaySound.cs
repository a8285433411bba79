// Stand-in for NGUI's UIPlaySound: the UI sound of a button or event. There is no audio device
// here, so Play plays nothing; the component holds its clip.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    /// <summary>Plays the clip: silently, there being no audio output.</summary>
    public void Play()
    {
    }
}
