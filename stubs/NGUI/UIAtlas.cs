// Stand-in for NGUI's UIAtlas: a sprite sheet, known by its name (the art is blank).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
