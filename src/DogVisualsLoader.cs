using UnityEngine;

/// <summary>
/// A small prefab (Resources "Prefabs/Dog/DogVisualsLoader") that points at the dog's visuals, so
/// the camp builds them only when the dog is there: each InstantiateTarget makes a new copy.
/// </summary>
public class DogVisualsLoader : TPBehavior
{
    #region Inspector

    [SerializeField, Tooltip("The dog visuals prefab to copy")] protected GameObject _target;

    #endregion

    #region Public methods

    /// <summary>
    /// A new instance of the target, or null (with an error) when the loader has none.
    /// </summary>
    public GameObject InstantiateTarget()
    {
        if (_target == null)
        {
            TPDebug.LogError("DogVisualsLoader has no target to instantiate.", this);
            return null;
        }

        return Instantiate(_target);
    }

    #endregion
}
