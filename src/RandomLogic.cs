using System.Collections.Generic;

/// <summary>
/// Draws the daily set of ids (DLRushModPanel's DailyNum): distinct ids from a range, kept as text
/// "a,b,c".
/// </summary>
public class RandomLogic
{
    private const char Split = ',';

    /// <summary>
    /// True when the text holds a drawn set: at least one entry, every entry an id.
    /// </summary>
    public bool RandomArrayEffect(string array)
    {
        if (string.IsNullOrEmpty(array))
        {
            return false;
        }
        string[] items = array.Split(Split);
        for (int i = 0; i < items.Length; i++)
        {
            int id;
            if (!int.TryParse(items[i], out id))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// count distinct ids from min..max (both included), in drawn order. Fewer when the range is
    /// smaller than count.
    /// </summary>
    public string RandomArray(int min, int max, int count)
    {
        List<int> pool = new List<int>();
        for (int i = min; i <= max; i++)
        {
            pool.Add(i);
        }
        List<string> drawn = new List<string>();
        while (drawn.Count < count && pool.Count > 0)
        {
            int index = RandomHelper.GetRandom(pool.Count);
            drawn.Add(pool[index].ToString());
            pool.RemoveAt(index);
        }
        return string.Join(Split.ToString(), drawn.ToArray());
    }
}
