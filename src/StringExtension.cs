/// <summary>
/// String helpers: "Image/{0}".Fill(id) is string.Format("Image/{0}", id).
/// </summary>
public static class StringExtension
{
    public static string Fill(this string format, params object[] args)
    {
        return string.Format(format, args);
    }
}
