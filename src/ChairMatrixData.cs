/*
 * Plain holder that pairs a count with a spacing value.
 */
using UnityEngine;

public class ChairMatrixData
{
    public int count;
    public float space;
}
