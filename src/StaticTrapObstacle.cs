/*
 * Abstract TrapStabObsBase subclass with no added members or overrides.
 */
using UnityEngine;

public abstract class StaticTrapObstacle : TrapStabObsBase
{
}
