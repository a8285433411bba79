// Stand-in for Amplify Color's LutMaskGenerator: the component under the day-time camera filter
// that renders the mask of where the colour grading applies. There is no renderer, so it only
// exists as a component DayManager finds and switches on.
using UnityEngine;

public class LutMaskGenerator : MonoBehaviour
{
}
