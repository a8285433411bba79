using UnityEngine;

/// <summary>
/// Gauge of a camp entity's condition (0 to 100), with the entity's name and small portrait. The
/// dynamic log entry of a condition change initialises it at the old condition and tweens it to
/// the new one. Given a camp entity's name, it is a line of the condition popup: it shows that
/// entity's condition each time the popup is displayed (hidden while the entity is not built or
/// uses no condition) and its repair, which turns one of the entity's resource into condition.
/// </summary>
public class CampEntityConditionDisplay : GenericTweeningGauge
{
    #region Inspector

    [SerializeField]
    protected UISprite _portraitSprt;
    [SerializeField, Tooltip("Name of the camp entity shown by a line of the condition popup; empty for a dynamic log's gauge.")]
    protected string _campEntityId;
    [SerializeField]
    protected UIButton _repairBtn;
    [SerializeField]
    protected UILabel _repairLbl;

    #endregion

    #region Properties

    protected CampEntity _CampEntity
    {
        get { return string.IsNullOrEmpty(_campEntityId) ? null : TPSingleton<Logic>.Get().GetCampEntity(_campEntityId); }
    }

    #endregion

    #region Unity methods

    protected virtual void Start()
    {
        if (string.IsNullOrEmpty(_campEntityId))
        {
            return;
        }

        CampEntitiesConditionPopup popup = GetComponentInParent<CampEntitiesConditionPopup>();
        if (popup != null)
        {
            popup.Events.OnDisplay.AddListener(Refresh);
        }
    }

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

    #region Condition popup

    /// <summary>
    /// Shows the entity's condition and what a repair costs and gives; the repair is possible with
    /// the resource in stock and the condition below its maximum.
    /// </summary>
    public void Refresh()
    {
        CampEntity entity = _CampEntity;
        bool shown = entity != null && entity._IsBuilt && entity.UsesConditionSystem;
        gameObject.SetActive(shown);
        if (!shown)
        {
            return;
        }

        Init(entity, entity.Condition);

        DataItem resource = DataLookup.GetItem(entity.ConditionAssociatedResourceId);
        if (_repairLbl != null)
        {
            _repairLbl.text = string.Format("-1 {0}: {1}", resource != null ? resource._Name : entity.ConditionAssociatedResourceId,
                TPHelpers.NguiFormattedSignedAndColoredVector2Display(entity.ConvertResourceIntoConditionRange, Localization.Get("Vector2_Format_x_To_y"), "{0}", false));
        }
        if (_repairBtn != null)
        {
            _repairBtn.isEnabled = TPSingleton<Inventory>.Get().GetItemQuantity(entity.ConditionAssociatedResourceId) > 0 && entity.Condition < CampEntity.__MAX_CONDITION;
        }
    }

    /// <summary>
    /// Spends one of the entity's resource for a condition gain in its conversion range, and shows
    /// the change as the dynamic log does.
    /// </summary>
    public void OnRepairBtnClicked()
    {
        CampEntity entity = _CampEntity;
        if (entity == null || !entity.UsesConditionSystem || TPSingleton<Inventory>.Get().GetItemQuantity(entity.ConditionAssociatedResourceId) <= 0)
        {
            return;
        }

        EffectsLog effectsLog = TPSingleton<EffectsLog>.Get();
        effectsLog.FlushDynamicLog();
        CActionEffect.GiveItem(entity.ConditionAssociatedResourceId, -1, true);
        CActionEffect.AddToEntityCondition(entity, RandomManager.Random(entity.ConvertResourceIntoConditionRange.x, entity.ConvertResourceIntoConditionRange.y));
        effectsLog.StartCoroutine(effectsLog.DisplayCurrentDynamicLog());
        Refresh();
    }

    #endregion

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
