/// <summary>
/// A lazy singleton over the IData table at Data/RoleNumberData, loaded on the first Instance
/// access and reloaded by RefreshData. Its getters read the Name, RoloIconId and PlayerIconId
/// columns by id. The two icon getters pass the cell to int.Parse, so a cell that is not an integer
/// throws instead of returning a default.
/// </summary>
public class RoleNumberData : IData
{
    public static readonly string fileName;
    RoleNumberData()
    {
        InitData("Data/RoleNumberData");
    }
    static RoleNumberData instance;
    public static RoleNumberData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleNumberData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData("Data/RoleNumberData");
    }


    /// <summary>
    /// 角色姓名
    /// </summary>
    public string GetName(int id)
    {
        return GetProperty("Name", id);
    }
    /// <summary>
    /// 角色图片编号
    /// </summary>
    public int GetRoloIconId(int id)
    {
        return int.Parse(GetProperty("RoloIconId", id));
    }
    /// <summary>
    /// 角色头像编号
    /// </summary>
    public int GetPlayerIconId(int id)
    {
        return int.Parse(GetProperty("PlayerIconId", id));
    }
}
