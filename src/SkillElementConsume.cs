/// <summary>
/// What an in-run skill costs. The values are prop ids (TDPropData): 60001 gold, 60002 diamond.
/// </summary>
public enum SkillElementConsume
{
    WhatIsThis = 0,
    ConsumeGold = 60001,
    ConsumeDiamond = 60002,
}
