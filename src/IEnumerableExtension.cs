/// <summary>
/// Extension helpers on collections. Count is declared for arrays, so a file that also imports
/// System.Linq still binds to this one without ambiguity.
/// </summary>
public static class IEnumerableExtension
{
    public static int Count<T>(this T[] array)
    {
        return (array == null) ? 0 : array.Length;
    }
}
