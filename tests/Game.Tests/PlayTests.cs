// Jobs 14-19 (play) and the rules they rest on: a level won and lost, the endless speed cap. The track items and the boss
// get the scripts their prefabs would carry (PrefabScripts) before the game spawns them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using PathologicalGames;
using Xunit;

[Collection("game")]
public class PlayTests
{
    public PlayTests()
    {
        G.ToMain();
    }

    /// <summary>Starts pass `play` from the main menu as a player does (progress up to `unlocked`), and waits
    /// through the 3 s opening show (GameShowUnit) until the role runs under the player's control.</summary>
    static Role StartLevel(int unlocked = 2, int play = -1)
    {
        G.Progress(unlocked);
        if (play >= 0) DataCenter.Instance.PassData.curGamePass = play;
        G.P.TDPropDataInfo[60000] = 30;
        G.Click("TDMainPanel/BottomBar/BtnNormal", 5);
        G.Click("TDPassSelectPanel/BeginBtn");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame && G.Find("GameShowUnit") != null, 300), G.Open());
        Assert.True(G.FramesUntil(() => G.Find("GameShowUnit") == null, 300), "the opening show never ends");
        G.Frames(2);
        Assert.True(G.Shown<TDGamePanel>() && GameData.Instance.IsPlaying, "the run never starts: " + G.Open());
        Assert.False(G.Shown<TDGuidePanel>());
        Role role = RoleService.Instance.GetRunningRole();
        Assert.True(GameData.Instance.Distance > 100, "the run starts near its end: " + GameData.Instance.Distance);
        return role;
    }

    /// <summary>Hits of 1 HP, as an obstacle gives them (RoadBlock → AnimController.TouchObstacle), until the revive panel opens.</summary>
    static void HitUntilDown(Role role)
    {
        for (int i = 0; i < 20 && !G.Shown<TDReBornPanel>(); i++)
        {
            role.AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.normal, 1);
            G.FramesUntil(() => role.InvincibleTime <= 0f, 300);
        }
        Assert.True(G.Shown<TDReBornPanel>(), "no revive panel: " + G.Open());
    }

    static bool RunToEnd()
    {
        return G.FramesUntil(() => G.Shown<TDVictoryPanel>() || G.Shown<TDReBornPanel>(), 60 * 30);
    }

    /// <summary>The props of one id taken this run (GameData.AddProp).</summary>
    static int Taken(int propId)
    {
        int n;
        return GameData.Instance.GainPropCtn != null && GameData.Instance.GainPropCtn.TryGetValue(propId, out n) ? n : 0;
    }

    /// <summary>The spawned obstacle of that kind ahead of the role in its lane (RoadBlock clones of the prefab given below).</summary>
    static RoadBlock BlockAhead(Role role, ERoadPass pass)
    {
        return Object.FindObjectsOfType<RoadBlock>().FirstOrDefault(b => b.mInit && b.mRoadPassSide == pass
            && Mathf.Abs(b.transform.position.x - role.GetPos().x) < 0.5f && b.transform.position.z > role.GetPos().z);
    }

    [Fact]
    public void Job14_NormalLevel_RunSwipeAndWinByDistance()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        const int star = (int)EnumDataDef.TDPropDataName.SpecStar_Jinxing;
        using (PrefabScripts prefabs = new PrefabScripts())
        {
            // Level 1 = sections 1|2|7 (LevelConfig), placed at z 0, 60, 120. Section 2 (ItemGroupConfig 2 and 3): coins
            // (item 1) at x -2.5, z 95-105; items 22 and 10 at x 0, z 130 and 140: a block to jump, a bar to slide under.
            prefabs.Item<BronzeStar>(1).mId = star;
            prefabs.Item<RoadBlock>(22).mRoadPassSide = ERoadPass.UpSide;
            prefabs.Item<RoadBlock>(10).mRoadPassSide = ERoadPass.DownSide;
            Role role = StartLevel(1);
            int hp = GameData.Instance.CurHp;
            int taken = Taken(star);
            int score = GameData.Instance.CurScore;

            float x = role.GetPos().x;
            G.Swipe(Vector2.left);
            G.Frames(10);
            Assert.True(role.GetPos().x < x, "a left swipe did not change lane");

            // Section.EatItem takes the coins in the role's lane: each scores its TDPropData.getScore and is counted.
            Assert.True(G.FramesUntil(() => role.GetPos().z > 108f, 30 * 10), "the role does not run forward");
            Assert.Equal(taken + 3, Taken(star));
            Assert.Equal(Taken(star), GameData.Instance.SpecStar_Jinxing);
            Assert.True(GameData.Instance.CurScore >= score + 3 * ConfigDataT<TDPropData>.dataMap[star].getScore, "score " + GameData.Instance.CurScore);
            G.Swipe(Vector2.right);

            // The block (UpSide) is jumped: no HP lost.
            RoadBlock block = null;
            Assert.True(G.FramesUntil(() => (block = BlockAhead(role, ERoadPass.UpSide)) != null && block.transform.position.z - role.GetPos().z < 7f, 30 * 10), "no block ahead in the lane");
            G.Swipe(Vector2.up);
            Assert.Equal(EnumDataDef.AnimState.Jump, role.pCurAnimState);
            Assert.True(G.FramesUntil(() => role.GetPos().z > block.transform.position.z + 2f, 60), "the role did not pass the block");
            Assert.True(block.mIsPerfect, "the role never met the block");
            Assert.Equal(hp, GameData.Instance.CurHp);

            // The bar (DownSide) is met running upright: 1 HP.
            RoadBlock bar = BlockAhead(role, ERoadPass.DownSide);
            Assert.True(bar != null, "no bar ahead in the lane");
            Assert.True(G.FramesUntil(() => role.GetPos().z > bar.transform.position.z + 2f, 60), "the role did not reach the bar");
            Assert.Equal(hp - 1, GameData.Instance.CurHp);
            Assert.False(bar.pIsActive);

            Assert.True(RunToEnd(), "no end of run: " + G.Open());
        }
        Assert.True(G.Shown<TDVictoryPanel>(), G.Open());
        Assert.True(GameData.Instance.Distance + 4 <= 0, "won before the end point");
        Assert.Equal(2, pass.curUnlockPass);
        Assert.Equal(0, pass.PassInfo[2]);
        Assert.True(pass.PassInfo[1] >= 0);
        Assert.Equal("2", G.Saved(Application.persistentDataPath, "curUnlockPass"));
        Assert.True(G.FramesUntil(() => G.Find("TDVictoryPanel/BottomBar/MainMenu") != null, 600), "no way back from the victory panel");
        G.Frames(2);
        G.Click("TDVictoryPanel/BottomBar/MainMenu");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain && G.Shown<TDMainPanel>(), 300), G.Open());
    }

    [Fact]
    public void LevelWonAgain_StarsKeptAtTheBest()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        StartLevel(2, 1);
        Assert.True(RunToEnd() && G.Shown<TDVictoryPanel>(), G.Open());
        Assert.Equal(3, pass.PassInfo[1]);
        Assert.Equal(2, pass.curUnlockPass);
    }

    [Fact]
    public void Job15_Death_FreeReviveThenUnpaidReviveThenFail()
    {
        Role role = StartLevel();
        HitUntilDown(role);
        Assert.True(GameData.Instance.IsLose);
        G.Click("TDReBornPanel/ReBornBg/BtnBuyReBorn", 10);
        Assert.False(G.Shown<TDReBornPanel>());
        Assert.Equal(GameData.Instance.MaxHp, GameData.Instance.CurHp);
        Assert.False(GameData.Instance.IsLose);
        float z = role.GetPos().z;
        G.Frames(90);
        Assert.True(role.GetPos().z > z, "the revived role does not run");

        // The free revive comes with a shield: the first hit takes no HP.
        int hp = GameData.Instance.CurHp;
        role.AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.normal, 1);
        Assert.Equal(hp, GameData.Instance.CurHp);
        G.FramesUntil(() => role.InvincibleTime <= 0f, 300);
        HitUntilDown(role);
        G.Click("TDReBornPanel/ReBornBg/BtnBuyReBorn", 10);
        Assert.True(G.Shown<TDReBornPanel>(), G.Open());
        Assert.True(GameData.Instance.IsLose, "an unpaid revive revived");
        G.Click("TDReBornPanel/CloseBtn");
        Assert.True(G.Shown<TDFailPanel>(), G.Open());
        G.Click("TDFailPanel/BG/BtnBack");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain && G.Shown<TDMainPanel>(), 300), G.Open());
    }

    [Fact]
    public void Job16_Pause_StopsTimeContinueResumesBackMapLeaves()
    {
        StartLevel();
        // Hidden while the opening flash (screen effect 10007) lasts.
        Assert.True(G.FramesUntil(() => G.Find("TDGamePanel/Common/PauseBtn") != null, 300), G.Open());
        G.Click("TDGamePanel/Common/PauseBtn");
        Assert.True(G.Shown<TDPausPanel>(), G.Open());
        Assert.Equal(0f, Time.timeScale);
        G.Click("TDPausPanel/InfoList/ContinueBtn");
        Assert.True(G.FramesUntil(() => Time.timeScale == 1f, 200), "never resumed");
        G.Click("TDGamePanel/Common/PauseBtn");
        G.Click("TDPausPanel/InfoList/BackMapBtn");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain, 300), G.Open());
    }

    [Fact]
    public void Job17_Skills_SpendPropsOrOfferGift()
    {
        // The first-use guides are done.
        G.P.ShieldGuideFinished = 1;
        G.P.ShengjiangGuideFinished = 1;
        StartLevel();
        G.P.TDPropDataInfo[60009] = 1;
        G.P.TDPropDataInfo[60010] = 1;
        G.Click("TDGamePanel/Common/ShieldBtn", 3);
        Assert.Equal(0, G.Prop(60009));
        Assert.True(GameData.Instance.IsShield);
        TDSkillElement shengJiang = G.Find("TDGamePanel/Common/ShengJiangBtn").GetComponent<TDSkillElement>();
        G.Click("TDGamePanel/Common/ShengJiangBtn", 3);
        Assert.Equal(0, G.Prop(60010));
        Assert.Equal(SkillElementState.InUse, shengJiang.PropState);
        Assert.True(G.FramesUntil(() => shengJiang.PropState != SkillElementState.InUse, 30 * 60), "the cooldown never ends");
        G.Click("TDGamePanel/Common/ShengJiangBtn", 3);
        Assert.Equal("生姜飞艇不足", G.Tip());
        Assert.Equal(0, G.Prop(60010));
    }

    [Fact]
    public void Job18_Endless_SpeedRisesToTheCapAndDeathEndsTheRun()
    {
        G.Progress(6);
        G.P.TDPropDataInfo[60000] = 30;
        G.ToMain();
        G.Click("TDMainPanel/BottomBar/BtnEndless", 5);
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSEndless, 120), G.Open());
        Assert.Equal(30 - TDGameGlobalData.Instance.energyPassConsume, G.Prop(60000));
        Assert.True(G.FramesUntil(() => G.Shown<TDGamePanel>() && GameData.Instance.IsPlaying && RoleService.Instance.GetRunningRole() != null, 600), "the endless run never starts: " + G.Open());

        EndlessModeData data = CreateEndlessSectionManager.Instance.pEndlessModeData;
        Role role = RoleService.Instance.GetRunningRole();
        Assert.Equal(data.runRate, role.pCurSpeed);
        float fixedStep = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 5f;
        try
        {
            // Frames of 5 s: GSEndless's LateUpdate adds one once more than 300 s of game time have passed.
            for (int i = 0; i < 61; i++) EngineLoop.Frame(5f);
            Assert.Equal(data.runRate + 1, role.pCurSpeed);
            for (int i = 0; i < 61 * (data.runRateMax - data.runRate + 1); i++) EngineLoop.Frame(5f);
        }
        finally
        {
            Time.fixedDeltaTime = fixedStep;
        }
        Assert.Equal(data.runRateMax, role.pCurSpeed);

        HitUntilDown(role);
        G.Click("TDReBornPanel/CloseBtn");
        Assert.True(G.FramesUntil(() => G.Shown<TDEndlessOver>(), 120), G.Open());
    }

    /// <summary>A portal (BattleSpaceProp) as its prefab would carry it, met by the role as Section.EatItem meets items.</summary>
    static void TakePortal(Role role, int battleSpaceId)
    {
        GameObject go = new GameObject("BattleSpaceProp");
        go.transform.position = role.GetPos() + Vector3.forward;
        BattleSpaceProp portal = go.AddComponent<BattleSpaceProp>();
        portal.BattleSpaceId = battleSpaceId;
        portal.Init();
        portal.GetItem((role.GetPos() - go.transform.position).sqrMagnitude);
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSLottery, 120), "the portal did not lead on: " + G.Open());
        Assert.True(G.FramesUntil(() => RoleService.Instance.GetRunningRole() != null && G.Shown<TDGamePanel>(), 300), G.Open());
    }

    [Fact]
    public void Job19_BonusStage_PortalToTheBonusRunAndBack()
    {
        Role role = StartLevel();
        TakePortal(role, 0);
        Assert.Equal(0, DataCenter.Instance.PlayerData.GameBattleBossSpaceState);
        Role flyer = RoleService.Instance.GetRunningRole();
        float z = flyer.GetPos().z;
        G.Frames(30);
        Assert.True(flyer.GetPos().z > z, "the bonus run does not move");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame, 60 * 30), "no way back from the bonus run: " + G.Open());
    }

    [Fact]
    public void Job19_BossFight_BossEntersAndItsDeathWins()
    {
        using (PrefabScripts prefabs = new PrefabScripts())
        {
            // The boss prefab (BossData 1001) carries its MonsterBoss, of the kind whose attack logic is BL_Attack.
            MonsterBoss prefab = prefabs.Add<MonsterBoss>(ConfigDataT<BossData>.dataMap[1001].path);
            prefab.mCurBossType = MonsterBoss.BossType.GanodermaMen;
            prefab.mId = 1001;
            // Its model: MonsterBoss tints the first skinned mesh when hit.
            prefabs.Add<SkinnedMeshRenderer>(ConfigDataT<BossData>.dataMap[1001].path, "Body");
            Role role = StartLevel();
            TakePortal(role, (int)EndLessLevelType.SeaInBossLevel);
            Assert.Equal((int)BossTypeValue.IsBoss, DataCenter.Instance.PlayerData.GameBattleBossSpaceState);
            role = RoleService.Instance.GetRunningRole();
            Assert.True(G.FramesUntil(() => role.mMonsterBoss != null, 300), "no boss: " + G.Open());
            MonsterBoss boss = role.mMonsterBoss;
            Assert.True(boss != prefab && boss.mCurBossType == MonsterBoss.BossType.GanodermaMen && boss.mId == 1001);
            Assert.IsType<BL_Enter>(boss.mLogic);
            int maxHp = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP;
            Assert.Equal(maxHp, GameData.Instance.BossCurHp);

            // It enters, then stands: the role's fight window opens (TDGamePanel's fight button, the role closes in).
            Assert.True(G.FramesUntil(() => boss.mLogic is BL_Stand, 30 * 10), "the boss never stands: " + boss.mLogic);
            Assert.True(G.FramesUntil(() => G.Find(Fight) != null, 30), "no fight window");
            Assert.True(role.mRoleAttack);
            Assert.True(G.FramesUntil(() => role.pCurSpeed == 0f && Mathf.Abs(boss.transform.position.z - role.GetPos().z) < 6f, 60), "the role did not close in");
            G.Click(Fight, 7);
            Assert.True(GameData.Instance.BossCurHp < maxHp, "the fight button did not hurt the boss");

            // Its attack logic (BL_Attack) sends an attack item (ItemConfig 70-72).
            Assert.True(G.FramesUntil(() => boss.mLogic is BL_Attack && AttackItems() > 0, 30 * 15), "no attack: " + boss.mLogic);

            // The fight goes on in each window until it dies: victory.
            for (int i = 0; i < 30 * 60 && !G.Shown<TDVictoryPanel>(); i++)
            {
                if (G.Find(Fight) != null) G.Click(Fight, 7); else G.Frames(1);
            }
            Assert.True(G.Shown<TDVictoryPanel>(), "boss HP " + GameData.Instance.BossCurHp + ", " + G.Open());
            Assert.Equal(0, GameData.Instance.BossCurHp);
            Assert.Null(role.mMonsterBoss);
        }
    }

    const string Fight = "TDGamePanel/Attack/FightBtn";

    /// <summary>The attack items BL_Attack has taken from the item pool.</summary>
    static int AttackItems()
    {
        SpawnPool pool = PoolManager.Pools["ItemPool"];
        return new[] { 70, 71, 72 }.Sum(id => pool.GetPrefabPool(id.ToString()) == null ? 0 : pool.GetPrefabPool(id.ToString()).totalCount);
    }
}

/// <summary>Gives loaded prefabs (blank placeholders) the scripts their art would carry, before the game spawns them,
/// as JOBS.md 21 allows; Dispose takes the scripts (and the blank children their fields got) off again.</summary>
sealed class PrefabScripts : IDisposable
{
    readonly List<Component> mAdded = new List<Component>();
    readonly Dictionary<GameObject, HashSet<Transform>> mChildren = new Dictionary<GameObject, HashSet<Transform>>();

    /// <summary>Adds a T to the prefab at the path, or to its (blank) child of that name.</summary>
    public T Add<T>(string path, string child = null) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (!mChildren.ContainsKey(prefab))
        {
            mChildren[prefab] = new HashSet<Transform>(prefab.transform.Cast<Transform>());
        }
        T c = (child == null ? prefab : prefab.transform.Find(child).gameObject).AddComponent<T>();
        mAdded.Add(c);
        return c;
    }

    /// <summary>The prefab of an item id (ItemConfig: its pResPath).</summary>
    public T Item<T>(int itemId) where T : ItemBase
    {
        return Add<T>(CfgCollectorManager.Instance.pItemCfgReader.GetData(itemId).pResPath);
    }

    public void Dispose()
    {
        foreach (Component c in mAdded) Object.DestroyImmediate(c, true);
        foreach (KeyValuePair<GameObject, HashSet<Transform>> p in mChildren)
        {
            foreach (Transform t in p.Key.transform.Cast<Transform>().Where(t => !p.Value.Contains(t)).ToList())
            {
                // Taken out first: the stand-in's List.Remove misses a destroyed child (Object.Equals).
                t.SetParent(null, false);
                Object.DestroyImmediate(t.gameObject, true);
            }
        }
    }
}
