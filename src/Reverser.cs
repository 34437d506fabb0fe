/*
 * Orders items of T by one member, found by reflection once in the constructor: a public instance
 * property, or else a public instance field. Compare reads that member on both items and
 * CompareValues orders the two values. The sign then flips for DESC, so null sorts last when
 * descending.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Compares objects by one public property (or field), named at construction, ascending or
/// descending. Values are compared as IComparable; null sorts first in ascending order.
/// </summary>
public class Reverser<T> : IComparer<T>
{
    private PropertyInfo mProperty;
    private FieldInfo mField;
    private ReverserInfo.Direction mDirection;

    public Reverser(Type type, string name, ReverserInfo.Direction direction)
    {
        // The property wins when a property and a field share the name. If neither is found, every
        // value reads null and all items compare equal.
        mProperty = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        if (mProperty == null)
        {
            mField = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
        }
        mDirection = direction;
    }

    public int Compare(T x, T y)
    {
        int result = CompareValues(GetValue(x), GetValue(y));
        return (mDirection == ReverserInfo.Direction.DESC) ? -result : result;
    }

    private object GetValue(T obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (mProperty != null)
        {
            return mProperty.GetValue(obj, null);
        }
        if (mField != null)
        {
            return mField.GetValue(obj);
        }
        return null;
    }

    private static int CompareValues(object a, object b)
    {
        if (a == null)
        {
            return (b == null) ? 0 : -1;
        }
        if (b == null)
        {
            return 1;
        }
        IComparable comparable = a as IComparable;
        if (comparable != null)
        {
            return comparable.CompareTo(b);
        }
        // Values that are not IComparable fall back to ordinal text order, so "B" (66) sorts
        // before "a" (97).
        return string.CompareOrdinal(a.ToString(), b.ToString());
    }
}
