namespace table
{
    /// <summary>
    /// The name CharacterPanel uses; its statics are those of the global ConfigDataT&lt;T&gt;.
    /// </summary>
    public class ConfigDataT<T> : global::ConfigDataT<T> where T : global::ConfigDataT<T>, new()
    {
    }
}
