/*
 * At Start, gives each listed SpriteRenderer a random color between _minColor and _maxColor. When
 * the list is null or empty, it colors the first SpriteRenderer found on this object or its
 * children instead.
 */
using UnityEngine;

public class StartRandomColor : TPBehavior
{
#region Inspector
	[SerializeField]
	protected bool	_uniform;
	[SerializeField]
	protected Color	_minColor;
	[SerializeField]
	protected Color	_maxColor;

	[SerializeField]
	private SpriteRenderer[] _targets;

	[System.Serializable]
	public class StartRandomTransformDebug
	{}
	public StartRandomTransformDebug	CustomDebug;
#endregion

	protected void Start()
	{
		if (_targets == null || _targets.Length == 0)
		{
			// GetComponentInChildren checks this object first and skips inactive children; if
			// nothing is found, no color is set.
			SpriteRenderer targetSprite = GetComponentInChildren<SpriteRenderer>();
			if(targetSprite != null)
				RandomColor(targetSprite);
		}
		else
		{
			RandomColors(_targets);
		}
	}
	
	public void RandomColors(SpriteRenderer[] renderers)
	{
		for (int i = 0; i < renderers.Length; ++i)
		{
			if (renderers[i] != null)
			{
				RandomColor(renderers[i]);
			}
		}
	}
	
	public void RandomColor(SpriteRenderer sr)
	{
		Color c;
		if (_uniform)
		{
			float rand = UnityEngine.Random.value;
			// A single random factor drives all four channels, so the color lies on the straight
			// line between min and max: a factor of 0.5 gives the midpoint.
			c = Color.Lerp(_minColor, _maxColor, rand);
		}
		else
		{
			// Each channel, alpha included, gets its own draw from its own min and max, so hues
			// that are not between the two colors can appear.
			c = new Color(TPHelpers.RandomIfNotEqual(_minColor.r, _maxColor.r), TPHelpers.RandomIfNotEqual(_minColor.g, _maxColor.g), TPHelpers.RandomIfNotEqual(_minColor.b, _maxColor.b), TPHelpers.RandomIfNotEqual(_minColor.a, _maxColor.a));
		}

		sr.color = c;
	}

#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
