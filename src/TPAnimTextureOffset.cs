using UnityEngine;

/// <summary>
/// Animates the texture offset of a GameObject's Material so as to produce a smooth moving effect of its material.
/// </summary>
public class TPAnimTextureOffset : TPBehavior
{
    /// <summary>
    /// Empty class kept so the inspector shows a debug section like the other behaviors.
    /// </summary>
    [System.Serializable]
    public class TPAnimTextureOffsetDebug
    { }
    public TPAnimTextureOffsetDebug CustomDebug;

    private Material _mat;
    public Vector2 DeltaOffset = new Vector2(0.1f, 0.1f);
    public float SpeedMultiplier = 1f;

    protected override void Awake()
    {
        base.Awake();

        // Renderer.material gives a per-object material instance, so other objects sharing the
        // material are not animated.
        _mat = GetComponent<Renderer>().material;
    }

    protected override void Update()
    {
        base.Update();

        if (_mat == null)
        {
            enabled = false;
            return;
        }

        // The step is applied every frame and not scaled by Time.deltaTime, so the scroll speed
        // depends on frame rate.
        _mat.mainTextureOffset += DeltaOffset * SpeedMultiplier;
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
