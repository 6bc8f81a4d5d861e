/*
 * Exposes this manager's coroutine start and stop-all; stopping ends every coroutine started
 * through StartCoroutineEX on it.
 */
using UnityEngine;
using System.Collections;

public class CoroutineManager : AbstractManager<CoroutineManager>
{
    public Coroutine StartCoroutineEX(IEnumerator coroutine)
    {
        return StartCoroutine(coroutine);
    }

    /// <summary>
    /// すべてのコルーチンが止まります
    /// </summary>
    public void StopAllCoroutineEX()
    {
        StopAllCoroutines();
    }
}
