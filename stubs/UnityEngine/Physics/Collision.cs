// Stand-ins for UnityEngine.Collision and Collision2D: what a contact message carries. There is no
// physics, so no contact happens; the game only declares handlers that receive them.
namespace UnityEngine
{
    public class Collision
    {
    }

    public class Collision2D
    {
    }
}
