// Stand-in for NGUI's UIWidgetContainer: the common base of the NGUI controls (buttons, toggles,
// progress bars, grids, tables, popup lists).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
