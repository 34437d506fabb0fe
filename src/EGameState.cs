/// <summary>
/// The game states (GameState subclasses): loading, main menu, a normal level, the endless run, the boss space, the bonus (lottery) stage, and the switches between them (G2B: game to boss space, B2G back, G2L game to lottery, L2G back, E2B endless to boss space, B2E back).
/// </summary>
public enum EGameState
{
    GSLoading = 0,
    GSMain,
    GSGame,
    GSEndless,
    GSBattleSpace,
    GSLottery,
    GSG2B,
    GSB2G,
    GSG2L,
    GSL2G,
    GSE2B,
    GSB2E,
}
