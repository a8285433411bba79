using UnityEngine;

/// <summary>
/// Gauge of a camp entity's condition (0 to 100), with the entity's name and small portrait. The
/// dynamic log entry of a condition change initialises it at the old condition and tweens it to
/// the new one.
/// </summary>
public class CampEntityConditionDisplay : GenericTweeningGauge
{
    #region Inspector

    [SerializeField]
    protected UISprite _portraitSprt;

    #endregion

    #region Init

    /// <summary>
    /// Shows campEntity at this condition.
    /// </summary>
    public void Init(CampEntity campEntity, float condition)
    {
        Init(campEntity != null ? campEntity._Name : string.Empty, condition, CampEntity.__MAX_CONDITION, CampEntity.__MIN_CONDITION);

        if (_portraitSprt != null)
        {
            _portraitSprt.gameObject.SetActive(campEntity != null);
            if (campEntity != null)
            {
                _portraitSprt.spriteName = campEntity._PortraitSmall;
            }
        }
    }

    #endregion

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
