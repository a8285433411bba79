/*
 * Serializable holder for a list of ints; the list starts null.
 */
using System.Collections.Generic;

[System.Serializable]
public class IntListWrapper
{
    public List<int> List;

    public IntListWrapper()
    {
    }
}
