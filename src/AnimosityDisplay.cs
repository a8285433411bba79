/*
 * Shows the gauge value through a sprite swap and a pulsing effect. Each time the base gauge
 * refreshes its content, the current value as a 0–1 fraction is looked up in two serialized
 * tables. One table picks the foreground sprite name, and the other decides whether the skull
 * pulse tweener runs. The foreground sprite is cached once in Awake from the base gauge's
 * foreground widget.
 */
using UnityEngine;

/// <summary>
/// Display animosity value as a gauge Ui
/// </summary>
public class AnimosityDisplay : GenericTweeningGauge
{
	//=============================================================================
	//==== PROPERTIES =============================================================

	//---- SERIALIZED -------------------------------------------

	[Space]
	[SerializeField] protected DataFloatToStringTable _valueToGaugeSprtnames = null;

	/// <summary>
	/// Maps the 0–1 gauge fraction to an integer. A result above zero enables the skull pulse
	/// tween, and zero or below disables it.
	/// </summary>
	[SerializeField] protected DataFloatToIntTable _valueToSkullPulseActivation = null;
	[SerializeField] protected UITweener _skullPulseTweener = null;

	//---- NON-SERIALIZED ---------------------------------------

	protected UISprite _gaugeFgSprt;

	//---- DEBUG ------------------------------------------------

	[Space(10)]
	public AnimosityDisplayDebug	DbgDataAnimosityDisplay;

	[System.Serializable]
	public class AnimosityDisplayDebug
	{
		
	}

	//============================================================================================//

	//---------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		// The foreground widget is kept only if it is a UISprite. Any other widget type leaves the
		// cached sprite null, and sprite swapping is then skipped in SetGaugeContent.
		if(Gauge != null)
			_gaugeFgSprt = Gauge.foregroundWidget as UISprite;
	}
	//---------------------------------------------------------------
	protected override void SetGaugeContent()
	{
		base.SetGaugeContent();

		// Each effect runs only when both its target and its table are assigned, so either one can
		// be left empty in the inspector.
		if(_skullPulseTweener != null && _valueToSkullPulseActivation != null)
		{
			_skullPulseTweener.enabled = _valueToSkullPulseActivation.GetIntForValue(ValueAsPercentage01) > 0;
		}

		if(_gaugeFgSprt != null && _valueToGaugeSprtnames != null)
		{
			// The same fraction used for the pulse decides the sprite, so both effects always
			// follow the same value.
			_gaugeFgSprt.spriteName = _valueToGaugeSprtnames.GetStringForValue(ValueAsPercentage01);
		}
	}

	//============================================================================================//

	//=============================================================================
	//==== DEBUG ==================================================================

	//---------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	//============================================================================================//
}
