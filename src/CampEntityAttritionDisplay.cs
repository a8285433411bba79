using System.Collections;
using UnityEngine;

/// <summary>
/// One line of the attrition popup: a camp entity that uses natural resources (its portrait and
/// name), how much of them is left (its attrition, 0 to 100) and how much a use and a night change
/// it. Hidden while the entity is not built. Clicking it closes the popup and scrolls the camp to
/// the entity.
/// </summary>
public class CampEntityAttritionDisplay : TPBehavior
{
    #region Inspector

    [SerializeField, Tooltip("Name of the camp entity shown.")]
    protected string _campEntityId;
    [SerializeField]
    protected UISprite _portraitSprt;
    [SerializeField]
    protected UILabel _nameLbl;
    [SerializeField]
    protected UIProgressBar _attritionGauge;
    [SerializeField]
    protected UILabel _attritionLbl;
    [SerializeField]
    protected UILabel _useChangeLbl;
    [SerializeField]
    protected UILabel _nightChangeLbl;

    #endregion

    #region Properties

    protected CampEntity _CampEntity
    {
        get { return string.IsNullOrEmpty(_campEntityId) ? null : TPSingleton<Logic>.Get().GetCampEntity(_campEntityId); }
    }

    #endregion

    #region Refresh

    public void Refresh()
    {
        CampEntity entity = _CampEntity;
        bool shown = entity != null && entity._IsBuilt && entity.UsesAttritionSystem;
        gameObject.SetActive(shown);
        if (!shown)
        {
            return;
        }

        if (_portraitSprt != null)
        {
            _portraitSprt.spriteName = entity._PortraitSmall;
        }
        if (_nameLbl != null)
        {
            _nameLbl.text = entity._Name;
        }
        if (_attritionGauge != null)
        {
            _attritionGauge.value = entity._Attrition01;
        }
        if (_attritionLbl != null)
        {
            _attritionLbl.text = string.Format("{0}%", Mathf.Round(entity.Attrition));
        }
        if (_useChangeLbl != null)
        {
            _useChangeLbl.text = TPHelpers.NguiFormattedSignedAndColoredVector2Display(entity._AttritionUseChangeRange, Localization.Get("Vector2_Format_x_To_y"), "{0}", false);
        }
        if (_nightChangeLbl != null)
        {
            _nightChangeLbl.text = TPHelpers.NguiFormattedSignedAndColoredVector2Display(entity._AttritionNightChangeRange, Localization.Get("Vector2_Format_x_To_y"), "{0}", false);
        }
    }

    #endregion

    #region NGUI callbacks

    public void OnClick()
    {
        CampEntitiesAttritionPopup popup = GetComponentInParent<CampEntitiesAttritionPopup>();
        CampEntity entity = _CampEntity;
        if (popup != null && entity != null)
        {
            TPSingleton<Logic>.Get().StartCoroutine(popup.HideAndAutoScrollToCampEntity(entity));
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
