/*
 * Swaps which font NGUI reference fonts point to whenever the localization language changes. Awake
 * runs Init, which subscribes OnLocalizationChanged to Localization.onLocalize, and OnDestroy
 * removes that subscription. On each event, every non-null LocalizedFont entry picks the font
 * mapped to Localization.language, or its default. If that font differs from the target font's
 * current replacement, the entry assigns it and marks each UILabel under the UIRoot that draws
 * with the target font as changed, so the label rebuilds with the new glyphs.
 */
using System;
using UnityEngine;

public class FontLocalizer : TPBehavior
{
	#region Variable Declarations
	[SerializeField]
	protected LocalizedFont[] _localizedFonts;

	[Serializable]
	public class LocalizedFont
	{
		[Serializable]
		public class LanguageFontPair
		{
			public string Language;
			public UIFont Font;
		}

		#region Variable Declarations
		[SerializeField]
		protected UIFont _targetFont;
		[SerializeField]
		protected UIFont _defaultFont;
		[SerializeField]
		protected LanguageFontPair[] _fontsForLanguages;
		#endregion

		#region Class Methods
		/// <summary>
		/// Returns the first pair whose Language matches exactly and whose Font is set. A pair with
		/// a matching Language but a null Font is skipped. A null array or no match yields
		/// _defaultFont.
		/// </summary>
		UIFont GetFontForLanguage(string language)
		{
			if (_fontsForLanguages == null)
				return _defaultFont;

			for (int i = 0; i < _fontsForLanguages.Length; i++)
			{
				if (_fontsForLanguages[i].Language == language && _fontsForLanguages[i].Font != null)
				   return _fontsForLanguages[i].Font;
			}
			return _defaultFont;
		}

		public void SetFont(string language)
		{
			// Both fonts are required: _targetFont is the one whose replacement gets swapped, and
			// _defaultFont is the fallback.
			if (_targetFont == null || _defaultFont == null)
			{
				TPDebug.LogError("LocalizedFont can't work without _targetFont or _defaultFont. Aborting this one...", null);
				return;
			}

            UIFont fontForLanguage = GetFontForLanguage(language);
			// When the replacement is already correct, the scene-wide label search below is
			// skipped.
			if (fontForLanguage != _targetFont.replacement)
			{
				_targetFont.replacement = fontForLanguage;
				// Passing true includes inactive labels, so labels that are hidden now also pick
				// up the new font.
				UILabel[] labels = (UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot).gameObject.GetComponentsInChildren<UILabel>(true);
				for (int i = 0; i < labels.Length; i++)
				{
					if (labels[i] != null && labels[i].bitmapFont == _targetFont)
						labels[i].MarkAsChanged();
				}
			}
		}
		#endregion
	}

	#region Debug
    [Space(10)]
	public FontLocalizerDebug DbgDataFontLocalizer;

	[Serializable]
	public class FontLocalizerDebug {}
	#endregion
	#endregion

	#region Class Methods
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

	protected void OnDestroy()
	{
		Localization.onLocalize -= OnLocalizationChanged;
	}

    #region Init
    public override void Init()
    {
        base.Init();

        // Disabling here happens before the subscription below, so a component with no fonts never
        // reacts to localize events.
        if (_localizedFonts == null)
        {
            TPDebug.LogError("_localizedFonts is null. Disabling self...", this);
            enabled = false;
            return;
        }

        Localization.onLocalize += OnLocalizationChanged;
    }
    #endregion

    private void OnLocalizationChanged()
	{
        if (_localizedFonts == null)
            return;

		for (int i = 0; i < _localizedFonts.Length; i++)
		{
            if (_localizedFonts[i] == null)
                continue;

            _localizedFonts[i].SetFont(Localization.language);
		}
	}

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
    #endregion // Class Methods
}
