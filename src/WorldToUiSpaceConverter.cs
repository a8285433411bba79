using UnityEngine;

/// <summary>
/// Turns a viewport point (0..1 on both axes, from the world camera) into the NGUI root's own
/// units, centred on the screen, so a HUD element placed under the UI root at that local position
/// shows over the world point. The size of the UI comes from the root's scaling: one unit a pixel
/// when flexible, otherwise the manual height with the screen's aspect.
/// </summary>
public class WorldToUiSpaceConverter : TPSingleton<WorldToUiSpaceConverter>
{
    #region Inspector

    [SerializeField, Tooltip("The UI root the converted positions are in (found in the scene if empty)")]
    protected UIRoot _uiRoot;

    #endregion

    #region Conversion

    public Vector2 ViewportToNGUISpace(Vector2 viewportPos)
    {
        Vector2 uiSize = _UiSize;
        return new Vector2((viewportPos.x - 0.5f) * uiSize.x, (viewportPos.y - 0.5f) * uiSize.y);
    }

    /// <summary>
    /// Width and height of the UI in the root's units.
    /// </summary>
    protected Vector2 _UiSize
    {
        get
        {
            if (_uiRoot == null)
            {
                _uiRoot = FindObjectOfType<UIRoot>();
            }

            float screenWidth = Mathf.Max(1, Screen.width);
            float screenHeight = Mathf.Max(1, Screen.height);

            if (_uiRoot == null || _uiRoot.scalingStyle == UIRoot.Scaling.Flexible)
            {
                return new Vector2(screenWidth, screenHeight);
            }

            float height = _uiRoot.manualHeight;
            return new Vector2(height * screenWidth / screenHeight, height);
        }
    }

    #endregion
}
