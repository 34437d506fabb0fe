using System.Text;

/// <summary>
/// Makes Chinese-looking player names for the leaderboard: a family name and one or two given-name
/// characters (44 x 56 x 57 combinations).
/// </summary>
public class RandomChinese
{
    private const string FamilyNames = "赵钱孙李周吴郑王冯陈褚卫蒋沈韩杨朱秦尤许何吕施张孔曹严华金魏陶姜谢邹喻柏窦章苏潘葛范彭鲁";
    private const string GivenChars = "伟芳娜敏静丽强磊军洋勇艳杰娟涛明超秀霞平刚桂英华玉兰萍建文辉力永健世广志义兴良海山仁波宁贵福生龙元全国胜学祥才发";

    public string GetRandomChinese()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(FamilyNames[UnityEngine.Random.Range(0, FamilyNames.Length)]);
        sb.Append(GivenChars[UnityEngine.Random.Range(0, GivenChars.Length)]);
        // One name in two gets a second given character; index Length means none.
        int second = UnityEngine.Random.Range(0, GivenChars.Length * 2);
        if (second < GivenChars.Length)
        {
            sb.Append(GivenChars[second]);
        }
        return sb.ToString();
    }
}
