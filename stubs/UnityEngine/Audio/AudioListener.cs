// Stand-in for UnityEngine.AudioListener: the ears of the scene (on the main camera); the game
// only finds it and reads its position.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
