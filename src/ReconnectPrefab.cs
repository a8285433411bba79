/*
 * An empty TPBehavior subclass adding no fields or methods of its own.
 */
using UnityEngine;

public class ReconnectPrefab : TPBehavior
{
}
