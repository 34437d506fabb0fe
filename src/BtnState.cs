/// <summary>
/// The state of a task button: go to the task, claim, claimed; the Game states are the same three states plus 3.
/// </summary>
public enum BtnState
{
    BtnGoTo = 0,
    BtnCanGet = 1,
    BtnHadGet = 2,
    BtnGameIn = 3,
    BtnGameCanGet = 4,
    BtnGameHadGet = 5,
}
