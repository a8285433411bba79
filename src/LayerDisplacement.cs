/*
 * Shifts the sorting order of listed GameObjects' SpriteRenderers by a fixed offset when run from
 * the component's inspector context menu; entries without a SpriteRenderer are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

 


public class LayerDisplacement : TPBehavior
{
   
    /// <summary>
    /// Added to the current sortingOrder rather than assigned, so each menu run stacks: two runs
    /// with 3 shift a sprite from 0 to 6.
    /// </summary>
    public int LayerOffsetValue;
    public List<GameObject> ObjectsToDisplace;

    [System.Serializable]
	public class LayerDisplacementDebug
	{
	}

	[Space(10)]
	public LayerDisplacement.LayerDisplacementDebug DbgDataLayerDisplacement;


	/// <summary>
	/// Debug script inputs.
	/// </summary>
	override protected void DebugInputs()
	{
		base.DebugInputs();
	}

    [ContextMenu("DisplaceObject")]
    private void DisplaceObjs()
    {
        foreach(GameObject go in ObjectsToDisplace)
        {
            if(go.GetComponent<SpriteRenderer>() != null)
            {
                SpriteRenderer sp = go.GetComponent<SpriteRenderer>();

                sp.sortingOrder += LayerOffsetValue;
                
            }
        }
    }
}
