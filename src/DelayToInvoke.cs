/*
 * Coroutine helper that waits a given number of seconds, then runs an action.
 */
using System;
using System.Collections;
using UnityEngine;


public class DelayToInvoke : MonoBehaviour
{
    public static IEnumerator DelayToInvokeDo(Action action,float delaySecounds){
        yield return new WaitForSeconds(delaySecounds);
        action();
    }
}
