/// <summary>
/// Login table; only loaded.
/// </summary>
public class LoginData : ConfigDataT<LoginData>
{
    public static readonly string fileName = "Data/XML/LoginData";

    public LoginData()
    {
    }

    public int id { get; set; }
}
