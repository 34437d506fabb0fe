using System.Collections.Generic;

/// <summary>
/// A bag of named values passed to coroutines, timers and screen effects. A Get of a missing key
/// returns the type's default (0, false, null).
/// </summary>
public class ParamTable
{
    private Dictionary<string, object> mValues = new Dictionary<string, object>();

    private object GetObject(string key)
    {
        object value;
        return mValues.TryGetValue(key, out value) ? value : null;
    }

    public void SetString(string key, string value)
    {
        mValues[key] = value;
    }

    public string GetString(string key)
    {
        return GetObject(key) as string;
    }

    public void SetInt32(string key, int value)
    {
        mValues[key] = value;
    }

    public int GetInt32(string key)
    {
        object value = GetObject(key);
        return value is int ? (int)value : 0;
    }

    public void SetFloat(string key, float value)
    {
        mValues[key] = value;
    }

    public float GetFloat(string key)
    {
        object value = GetObject(key);
        return value is float ? (float)value : 0f;
    }

    public void SetBool(string key, bool value)
    {
        mValues[key] = value;
    }

    public bool GetBool(string key)
    {
        object value = GetObject(key);
        return value is bool ? (bool)value : false;
    }
}
