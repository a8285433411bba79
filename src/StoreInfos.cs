/*
 * Serializable pairing of a store identifier with its link.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreInfos
{
    public E_Store Store;
    public string Link;
}
