// Jobs 14-19 (play) and the rules they rest on: a level won and lost, the endless speed cap.
using System.Linq;
using UnityEngine;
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

    [Fact]
    public void Job14_NormalLevel_RunSwipeAndWinByDistance()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        Role role = StartLevel(1);
        float z = role.GetPos().z;
        G.Frames(30);
        Assert.True(role.GetPos().z > z, "the role does not run forward");
        float x = role.GetPos().x;
        G.Swipe(Vector2.left);
        G.Frames(10);
        Assert.True(role.GetPos().x < x, "a left swipe did not change lane");
        G.Swipe(Vector2.up);
        Assert.Equal(EnumDataDef.AnimState.Jump, role.pCurAnimState);

        Assert.True(RunToEnd(), "no end of run: " + G.Open());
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
        Role role = StartLevel();
        TakePortal(role, (int)EndLessLevelType.SeaInBossLevel);
        Assert.Equal((int)BossTypeValue.IsBoss, DataCenter.Instance.PlayerData.GameBattleBossSpaceState);
        Assert.True(G.FramesUntil(() => RoleService.Instance.GetRunningRole().mMonsterBoss != null, 300), "no boss: " + G.Open());
        MonsterBoss boss = RoleService.Instance.GetRunningRole().mMonsterBoss;
        G.Frames(60);
        boss.BeAttack(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP);
        Assert.True(G.FramesUntil(() => G.Shown<TDVictoryPanel>(), 300), G.Open());
    }
}
