// Jobs 14-19 (play) and the rules they rest on: a level won and lost, the endless speed cap. The track items, portals and
// the boss are the project's own prefabs (src/Resources/Prefabs/GameScene), placed by the level data.
using System;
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

    static Role Running()
    {
        return RoleService.Instance.GetRunningRole();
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
        Role role = Running();
        Assert.True(GameData.Instance.Distance > 100, "the run starts near its end: " + GameData.Instance.Distance);
        return role;
    }

    /// <summary>Runs on, without a swipe, until the track's obstacles take the last HP and the revive panel opens.</summary>
    static void RunUntilDown()
    {
        Assert.True(G.FramesUntil(() => G.Shown<TDReBornPanel>(), 60 * 30), "no revive panel: " + G.Open());
        G.Frames(10);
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

    /// <summary>The spawned obstacle of that kind ahead of the role in its lane (RoadBlock clones of its item prefab).</summary>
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
        // Level 1 = sections 1|2|7 (LevelConfig), at z 0, 60, 120. In lane 0 (x 0) section 2 places a block to jump
        // (item 22) at z 70 and a bar to slide under (item 10) at z 110; section 7 places coins (item 1) at x -2.5, z 155-165.
        Role role = StartLevel(1);
        int hp = GameData.Instance.CurHp;
        int taken = Taken(star);
        int score = GameData.Instance.CurScore;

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
        Assert.True(G.FramesUntil(() => role.GetPos().z > bar.transform.position.z + 2f, 30 * 10), "the role did not reach the bar");
        Assert.Equal(hp - 1, GameData.Instance.CurHp);
        Assert.False(bar.pIsActive);

        float x = role.GetPos().x;
        G.Swipe(Vector2.left);
        G.Frames(10);
        Assert.True(role.GetPos().x < x, "a left swipe did not change lane");

        // Section.EatItem takes the coins in the role's lane: each scores its TDPropData.getScore and is counted.
        Assert.True(G.FramesUntil(() => role.GetPos().z > 168f, 30 * 10), "the role does not run forward");
        Assert.Equal(taken + 3, Taken(star));
        Assert.Equal(Taken(star), GameData.Instance.SpecStar_Jinxing);
        Assert.True(GameData.Instance.CurScore >= score + 3 * ConfigDataT<TDPropData>.dataMap[star].getScore, "score " + GameData.Instance.CurScore);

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
    public void Monster_SlideKillScoresOnce()
    {
        // Pass 3 = level 3, sections 1|3|4|7: section 3 stands a monster (item 41, item group 4) in lane x 2.5.
        Role role = StartLevel(4, 3);
        G.Swipe(Vector2.right);
        MonsterBase monster = null;
        Assert.True(G.FramesUntil(() => (monster = Object.FindObjectsOfType<MonsterBase>().FirstOrDefault(m => m.pIsActive)) != null
            && monster.transform.position.z - role.GetPos().z < 15f, 30 * 10), "no monster ahead");
        int kills = GameData.Instance.KillMasterNum;
        int score = GameData.Instance.CurScore;
        G.Swipe(Vector2.down);
        Assert.True(G.FramesUntil(() => GameData.Instance.KillMasterNum > kills, 30), "no kill");
        // Its score (with the trousers' bonus), once.
        int gain = GameData.Instance.CurScore - score;
        Assert.True(gain >= monster.mKillGetScore && gain < 2 * monster.mKillGetScore, "the kill scored " + gain);
    }

    [Fact]
    public void Job15_Death_FreeReviveThenUnpaidReviveThenFail()
    {
        // Level 2, run without a swipe: its lane-0 blocks and bars take the HP.
        Role role = StartLevel();
        RunUntilDown();
        Assert.True(GameData.Instance.IsLose);
        G.Click("TDReBornPanel/ReBornBg/BtnBuyReBorn", 10);
        Assert.False(G.Shown<TDReBornPanel>());
        Assert.Equal(GameData.Instance.MaxHp, GameData.Instance.CurHp);
        Assert.False(GameData.Instance.IsLose);
        // The free revive comes with a shield.
        Assert.True(GameData.Instance.IsShield);
        float z = role.GetPos().z;
        G.Frames(90);
        Assert.True(role.GetPos().z > z, "the revived role does not run");
        RunUntilDown();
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
        // A hit on the track hides the button while its slow motion lasts.
        Assert.True(G.FramesUntil(() => G.Find("TDGamePanel/Common/PauseBtn") != null, 300), G.Open());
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
        Assert.True(G.FramesUntil(() => G.Shown<TDGamePanel>() && GameData.Instance.IsPlaying && Running() != null, 600), "the endless run never starts: " + G.Open());

        EndlessModeData data = CreateEndlessSectionManager.Instance.pEndlessModeData;
        Assert.Equal(data.runRate, Running().pCurSpeed);
        float fixedStep = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 5f;
        try
        {
            // Frames of 5 s: GSEndless's LateUpdate adds one once more than 300 s of its game time have passed (a
            // bonus portal met on the way pauses it and brings a new role).
            Assert.True(Endure(() => Running().pCurSpeed == data.runRate + 1, 61 + 30), "speed " + Running().pCurSpeed);
            Assert.True(Endure(() => Running().pCurSpeed == data.runRateMax, (61 + 30) * (int)(data.runRateMax - data.runRate)), "speed " + Running().pCurSpeed);
            Endure(() => false, 61 + 30);
        }
        finally
        {
            Time.fixedDeltaTime = fixedStep;
            Running().InvincibleTime = 0f;
        }
        Assert.Equal(data.runRateMax, Running().pCurSpeed);

        RunUntilDown();
        G.Click("TDReBornPanel/CloseBtn");
        Assert.True(G.FramesUntil(() => G.Shown<TDEndlessOver>(), 120), G.Open());
    }

    /// <summary>Frames of 5 s until done, the running role kept unhurt by the obstacles it meets meanwhile.</summary>
    static bool Endure(Func<bool> done, int max)
    {
        for (int i = 0; i < max && !done(); i++)
        {
            if (Running() != null) Running().InvincibleTime = 1e6f;
            EngineLoop.Frame(5f);
        }
        return done();
    }

    /// <summary>Runs in lane x -2.5, clear of the lane-0 blocks, into the level's portal (pass 3: item 50 in section 4;
    /// pass 4: item 51 in section 8; BattleSpaceProp) and waits for the run behind it.</summary>
    static Role TakePortal(Role role)
    {
        G.Swipe(Vector2.left);
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSLottery, 60 * 30), "no portal met: " + G.Open());
        Assert.True(G.FramesUntil(() => Running() != null && G.Shown<TDGamePanel>(), 300), G.Open());
        return Running();
    }

    [Fact]
    public void Job19_BonusStage_PortalToTheBonusRunAndBack()
    {
        Role flyer = TakePortal(StartLevel(4, 3));
        Assert.Equal(0, DataCenter.Instance.PlayerData.GameBattleBossSpaceState);
        float z = flyer.GetPos().z;
        G.Frames(30);
        Assert.True(flyer.GetPos().z > z, "the bonus run does not move");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame, 60 * 30), "no way back from the bonus run: " + G.Open());

        // Left for the main menu, the next run starts at its track's start, not at the portal taken (past its
        // first sections, which it would leave at once).
        G.ToMain();
        StartLevel(4, 3);
        Assert.Equal(0u, CreateSectionManager.Instance.pSectionList[0].pSectionId);
    }

    [Fact]
    public void Job19_BossFight_BossEntersAndItsDeathWins()
    {
        Role role = TakePortal(StartLevel(5, 4));
        Assert.Equal((int)BossTypeValue.IsBoss, DataCenter.Instance.PlayerData.GameBattleBossSpaceState);
        Assert.True(G.FramesUntil(() => role.mMonsterBoss != null, 300), "no boss: " + G.Open());
        // The boss prefab of BossData 1001 (its MonsterBoss is of the kind whose attack logic is BL_HeiYeShiZheAttack).
        MonsterBoss boss = role.mMonsterBoss;
        Assert.True(boss.mCurBossType == MonsterBoss.BossType.BlackMen && boss.mId == 1001, boss.mCurBossType + " " + boss.mId);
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

        // Its attack logic sends attack items (ItemConfig 70-72).
        Assert.True(G.FramesUntil(() => boss.mLogic is BL_HeiYeShiZheAttack && AttackItems() > 0, 30 * 15), "no attack: " + boss.mLogic);

        // The fight goes on in each window until it dies: victory.
        for (int i = 0; i < 30 * 60 && !G.Shown<TDVictoryPanel>(); i++)
        {
            if (G.Find(Fight) != null) G.Click(Fight, 7); else G.Frames(1);
        }
        Assert.True(G.Shown<TDVictoryPanel>(), "boss HP " + GameData.Instance.BossCurHp + ", " + G.Open());
        Assert.Equal(0, GameData.Instance.BossCurHp);
        Assert.Null(role.mMonsterBoss);
    }

    const string Fight = "TDGamePanel/Attack/FightBtn";

    /// <summary>The attack items the boss has taken from the item pool.</summary>
    static int AttackItems()
    {
        SpawnPool pool = PoolManager.Pools["ItemPool"];
        return new[] { 70, 71, 72 }.Sum(id => pool.GetPrefabPool(id.ToString()) == null ? 0 : pool.GetPrefabPool(id.ToString()).totalCount);
    }
}
