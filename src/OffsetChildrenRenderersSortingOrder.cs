using UnityEngine;

public class OffsetChildrenRenderersSortingOrder : TPBehavior
{
#region Inspector
	/// <summary>
    /// All renderers children of this game object will have their SortingOrder offset by the given amount.
    /// If left empty, will default to self.
    /// </summary>
	[Tooltip("All renderers children of this game object will have their SortingOrder offset by the given amount.\nIf left empty, will default to self.")]
	[SerializeField]
	private GameObject	_targetRoot;
	
	[System.Serializable]
	public class OffsetChildrenRenderersSortingOrderDebug
	{}
	public OffsetChildrenRenderersSortingOrderDebug	DbgDataOffsetChildrenRenderersSortingOrder;
	
	public int	Offset;
	public bool ExecuteOnAwake = true;
#endregion

	protected override void Awake()
	{
		base.Awake();

		if (ExecuteOnAwake)
			DoOffset();
	}

	/// <summary>
	/// Offsets are added, so calling this again, or once on Awake and again from the menu, shifts
	/// the order twice.
	/// </summary>
	[ContextMenu("Execute")]
	public void DoOffset()
	{
		
		if (_targetRoot == null)
		{
			// The chosen root is stored, so it stays this object even if a target is set
			// afterwards.
			_targetRoot = gameObject;
		}
		
		TPHelpers.OffsetAllChildrenRenderersSortingOrder(_targetRoot, Offset);
	}
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
