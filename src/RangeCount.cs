using System;

// Using Serializable allows us to embed a class with sub properties in the inspector.
[Serializable]
public class RangeCount
{
    public int minimum;
    public int maximum;
    public RangeCount(int min, int max)
    {
        minimum = min;
        maximum = max;
    }
}
