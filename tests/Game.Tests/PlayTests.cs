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

    /// <summary>Starts the first level from the main menu, as a player does, and waits for control.</summary>
    static Role StartLevel()
    {
        G.P.TDPropDataInfo[60000] = 30;
        DataCenter.Instance.PassData.curGamePass = DataCenter.Instance.PassData.curUnlockPass;
        G.Click("TDMainPanel/BottomBar/BtnNormal", 5);
        G.Click("TDPassSelectPanel/BeginBtn");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame, 120), G.Open());
        Assert.True(G.FramesUntil(() => G.Shown<TDGamePanel>() && GameData.Instance.IsPlaying, 600),
            "the run never starts (no TDGamePanel / IsPlaying): " + G.Open());
        return RoleService.Instance.GetRunningRole();
    }

    [Fact]
    public void Job14_NormalLevel_RunSwipeAndWin()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        int cur = pass.curUnlockPass;
        Role role = StartLevel();
        float z = role.GetPos().z, x = role.GetPos().x;
        G.Frames(30);
        Assert.True(role.GetPos().z > z, "the role does not run forward");
        G.Swipe(Vector2.left);
        G.Frames(10);
        Assert.NotEqual(x, role.GetPos().x);
        Assert.True(G.FramesUntil(() => G.Shown<TDVictoryPanel>() || G.Shown<TDReBornPanel>(), 9000), "no end of run: " + G.Open());
        Assert.True(G.Shown<TDVictoryPanel>(), G.Open());
        Assert.True(pass.PassInfo[cur] > 0);
        Assert.Equal(cur + 1, pass.curUnlockPass);
        Assert.Equal(0, pass.PassInfo[cur + 1]);
        G.Click("TDVictoryPanel/BottomBar/MainMenu");
        Assert.True(G.FramesUntil(() => G.Shown<TDMainPanel>(), 300), G.Open());
    }

    [Fact]
    public void StarsAreKeptAtTheBest()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        Role role = StartLevel();
        int cur = pass.curGamePass;
        pass.PassInfo[cur] = 3;
        role.Win();
        Assert.True(G.FramesUntil(() => G.Shown<TDVictoryPanel>(), 300), G.Open());
        Assert.Equal(3, pass.PassInfo[cur]);
    }

    [Fact]
    public void Job15_Death_FreeReviveThenPaidUnpaidThenFail()
    {
        Role role = StartLevel();
        role.TouchObstacle(true, GameData.Instance.CurHp + 1, EnumDataDef.TDDeadMode.normal);
        Assert.True(G.FramesUntil(() => G.Shown<TDReBornPanel>(), 60), G.Open());
        G.Click("TDReBornPanel/ReBornBg/BtnBuyReBorn", 10);
        Assert.False(G.Shown<TDReBornPanel>());
        Assert.True(GameData.Instance.CurHp > 0);
        Assert.False(GameData.Instance.IsLose);

        role.TouchObstacle(true, GameData.Instance.CurHp + 1, EnumDataDef.TDDeadMode.normal);
        Assert.True(G.FramesUntil(() => G.Shown<TDReBornPanel>(), 60), G.Open());
        G.Click("TDReBornPanel/ReBornBg/BtnBuyReBorn", 10);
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
        StartLevel();
        G.P.TDPropDataInfo[60009] = 1;
        G.P.TDPropDataInfo[60010] = 0;
        G.Click("TDGamePanel/Common/ShieldBtn", 3);
        Assert.Equal(0, G.Prop(60009));
        Assert.True(GameData.Instance.ShieldTimer != null);
        G.Click("TDGamePanel/Common/ShengJiangBtn", 3);
        Assert.True(G.Tip() != null || G.Shown<TDGiftPanel>(), "no offer when none is left: " + G.Open());
    }

    [Fact]
    public void Job18_Endless_StartsAndSpeedRisesToTheCap()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        int unlock = pass.curUnlockPass;
        pass.curUnlockPass = 6;
        G.P.TDPropDataInfo[60000] = 30;
        G.ToMain();
        G.Click("TDMainPanel/BottomBar/BtnEndless", 5);
        pass.curUnlockPass = unlock;
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSEndless, 120), G.Open());
        Assert.Equal(30 - TDGameGlobalData.Instance.energyPassConsume, G.Prop(60000));
        Assert.True(G.FramesUntil(() => G.Shown<TDGamePanel>() && GameData.Instance.IsPlaying, 600), "the endless run never starts: " + G.Open());

        var data = CreateEndlessSectionManager.Instance.pEndlessModeData;
        float fixedStep = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 10f;
        try
        {
            // 301 s steps: one rise each, past the cap.
            for (int i = 0; i < data.runRateMax - data.runRate + 3; i++)
            {
                EngineLoop.Frame(301f);
                Assert.True(RoleService.Instance.GetRunningRole().pCurSpeed <= data.runRateMax);
            }
        }
        finally
        {
            Time.fixedDeltaTime = fixedStep;
        }
        Assert.Equal(data.runRateMax, RoleService.Instance.GetRunningRole().pCurSpeed);

        RoleService.Instance.GetRunningRole().TouchObstacle(true, 100000, EnumDataDef.TDDeadMode.normal);
        G.FramesUntil(() => G.Shown<TDReBornPanel>(), 60);
        if (G.Shown<TDReBornPanel>()) G.Click("TDReBornPanel/CloseBtn");
        Assert.True(G.FramesUntil(() => G.Shown<TDEndlessOver>(), 120), G.Open());
    }

    [Fact]
    public void Job19_BonusStage_PortalLeadsToTheBonusRunOrBoss()
    {
        StartLevel();
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSLottery, 9000), "no portal reached: " + G.Open());
        Assert.True(G.FramesUntil(() => GameData.Instance.IsPlaying, 600), G.Open());
    }
}
