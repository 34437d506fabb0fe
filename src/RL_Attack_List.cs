using System.Collections.Generic;

/// <summary>
/// 战士子弹数据;
/// </summary>
public class RL_Attack_List {
	public List<RL_AttackData> attackDataList;

	/// <summary>
	/// 提供简易释放子弹内存对象的;
	/// </summary>
	public void Clear() {
		// The list is null when the JSON had no attackDataList field, so it is checked first.
		if (attackDataList != null) {
			attackDataList.Clear();
		}
	}
}
