// Stand-in for NGUI's NGUITools: the object helpers of the UI: add a copy of a prefab under a
// parent, destroy an object (taking it out of its parent at once), (de)activate all children, tell
// widgets their parent changed, add a component if missing. (The game's gameObject.FindInParents
// is its own TPHelpers extension.)
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A copy of the prefab as the parent's last child, at the parent's origin with no rotation,
    /// a scale of one and the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Destroys the object; a GameObject leaves its parent now, though it is destroyed at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
            return;
        GameObject go = obj as GameObject;
        if (go != null)
            go.transform.SetParent(null);
        Object.Destroy(obj);
    }

    /// <summary>Activates or deactivates each child of the object.</summary>
    public static void SetActiveChildren(GameObject go, bool state)
    {
        if (go == null)
            return;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
            t.GetChild(i).gameObject.SetActive(state);
    }

    /// <summary>Tells every widget and panel of the object and below that its parent changed.</summary>
    public static void MarkParentAsChanged(GameObject go)
    {
        if (go == null)
            return;
        UIRect[] rects = go.GetComponentsInChildren<UIRect>(true);
        for (int i = 0; i < rects.Length; i++)
            rects[i].ParentHasChanged();
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        return comp;
    }

    /// <summary>The first component of this type on the object or above it.</summary>
    internal static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }
}
