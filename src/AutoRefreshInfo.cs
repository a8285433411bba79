/*
 * Serializable inspector settings that say whether a component refreshes itself when its target
 * data changes and whether that refresh is tweened.
 */
using TooltipAttribute = UnityEngine.TooltipAttribute;

[System.Serializable]
public class AutoRefreshInfo {
	[Tooltip("If true, this component will auto update its content whenever its target data changes")]
	public bool AutoRefresh;
	[Tooltip("If true, will use a smooth tween when refreshing its data (cf TweenParams for more tweaking)")]
	public bool TweenOnRefresh;
}
/// <summary>
/// Adds one more flag to the base settings; both inherited flags still apply.
/// </summary>
[System.Serializable]
public class AutoRefreshInfo_CharState : AutoRefreshInfo {
	[Tooltip("If true, will set its 'Attenuated' var to false when it is refreshed")]
	public bool UnAttenuateOnRefresh;
}
