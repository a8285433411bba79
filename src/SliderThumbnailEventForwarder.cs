/*
 * Relays click, press, hover and tooltip messages received by this object to _targetGo through
 * SendMessage. A message is forwarded only while _targetGo is assigned and this object's collider
 * is enabled. Disabling the collider therefore silences the forwarding without touching the
 * target.
 */
using UnityEngine;

public class SliderThumbnailEventForwarder : TPBehavior
{
    [SerializeField] protected GameObject _targetGo = null;

    [Space(10)]
    public SliderThumbnailEventForwarderDebug DbgDataSliderThumbnailEventForwarder;

    /// <summary>
    /// A 3D Collider is checked first, and when present its enabled state decides even if a
    /// Collider2D also exists. With neither component, the result is false.
    /// </summary>
    private bool isColliderEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                return col.enabled;
            }

            Collider2D col2D = GetComponent<Collider2D>();
            return col2D != null && col2D.enabled;
        }
    }

    void OnClick()
    {
        if (_targetGo != null && isColliderEnabled == true)
        {
            // DontRequireReceiver means a target with no matching method gets no error. The press,
            // hover and tooltip handlers pass their bool argument on unchanged.
            _targetGo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnPress(bool isPressed)
    {
        if (_targetGo != null && isColliderEnabled == true)
        {
            _targetGo.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnHover(bool isOver)
    {
        if (_targetGo != null && isColliderEnabled == true)
        {
            _targetGo.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTooltip(bool show)
    {
        if (_targetGo != null && isColliderEnabled == true)
        {
            _targetGo.SendMessage("OnTooltip", show, SendMessageOptions.DontRequireReceiver);
        }
    }

    //***********************************************************************************************************
    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [System.Serializable]
    public class SliderThumbnailEventForwarderDebug
    {
    }

    #endregion
    //***********************************************************************************************************
}
