using System.Collections;

/// <summary>
/// A coroutine body that GameInterface.DoCoroutine starts with its parameters.
/// </summary>
public delegate IEnumerator MonoCoroutine(ParamTable table);
