// Stand-in for NGUI's UIRoot: the top of a UI hierarchy. It holds how the UI is scaled (flexible:
// one unit a screen pixel; otherwise the manual width and height), and Broadcast sends a message
// to every object under every active root.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    private static readonly List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;

    /// <summary>The width of the UI in its own units.</summary>
    internal int activeWidth
    {
        get { return scalingStyle == Scaling.Flexible ? Screen.width : manualWidth; }
    }

    /// <summary>The height of the UI in its own units.</summary>
    internal int activeHeight
    {
        get { return scalingStyle == Scaling.Flexible ? Screen.height : manualHeight; }
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this))
            list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    internal static void Reset()
    {
        list.Clear();
    }

    /// <summary>Sends the message to each active root and all its active descendants.</summary>
    public static void Broadcast(string funcName)
    {
        UIRoot[] roots = list.ToArray();
        for (int i = 0; i < roots.Length; i++)
        {
            UIRoot root = roots[i];
            if (root != null)
                root.gameObject.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
