/*
 * At Start, randomises the local position, the rotation as Euler angles and the scale of the
 * listed transforms. When the list is empty, it randomises this object's own _transform instead.
 * Each of the three parts changes only when its flag is set. Each axis is drawn independently
 * between its min and max values.
 */
using UnityEngine;

public class StartRandomTransform : TPBehavior
{
#region Inspector
	[SerializeField]
	protected bool		_randomPos;
	[SerializeField]
	protected Vector3	_minPos;
	[SerializeField]
	protected Vector3	_maxPos;

	[SerializeField]
	protected bool		_randomRotation;
	[SerializeField]
	protected Vector3	_minRotation;
	[SerializeField]
	protected Vector3	_maxRotation;
	
	[SerializeField]
	protected bool		_randomScale;
	[SerializeField]
	protected Vector3	_minScale;
	[SerializeField]
	protected Vector3	_maxScale;

	public Transform[]	_targets;

	[System.Serializable]
	public class StartRandomTransformDebug
	{}
	public StartRandomTransformDebug	CustomDebug;
#endregion

	protected void Start()
	{
		if (_targets == null || _targets.Length == 0)
		{
			// An empty or null list falls back to this object's own transform.
			RandomTransform(_transform);
		}
		else
		{
			RandomTransforms(_targets);
		}
	}
	
	public void	RandomTransforms(Transform[] tr)
	{
		for (int i = 0; i < tr.Length; ++i)
		{
			if (tr[i] != null)
			{
				RandomTransform(tr[i]);
			}
		}
	}
	
	public void	RandomTransform(Transform tr)
	{
		if (_randomPos)
		{
			tr.localPosition = new Vector3(RandomIfNotEqual(_minPos.x, _maxPos.x), RandomIfNotEqual(_minPos.y, _maxPos.y), RandomIfNotEqual(_minPos.z, _maxPos.z));
		}
		if (_randomRotation)
		{
			// The rotation replaces the current one rather than adding to it. For example, a y
			// range of 0 to 360 gives a random yaw with x and z taken from their own ranges.
			tr.localRotation = Quaternion.Euler(RandomIfNotEqual(_minRotation.x, _maxRotation.x), RandomIfNotEqual(_minRotation.y, _maxRotation.y), RandomIfNotEqual(_minRotation.z, _maxRotation.z));
		}
		if (_randomScale)
		{
			// The scale is absolute, not a multiple of the current scale. Min and max of (1,1,1)
			// therefore reset the scale to one.
			tr.localScale = new Vector3(RandomIfNotEqual(_minScale.x, _maxScale.x), RandomIfNotEqual(_minScale.y, _maxScale.y), RandomIfNotEqual(_minScale.z, _maxScale.z));
		}
	}

	/// <summary>
	/// Equal bounds return the bound itself, so an axis with min equal to max stays fixed at that
	/// value; otherwise the value comes from Random.Range.
	/// </summary>
	private float RandomIfNotEqual(float a, float b)
	{
		return a == b ? a : UnityEngine.Random.Range(a, b);
	}
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
