/*
 * Runs a coroutine on a new throwaway GameObject named "Coroutiner", so static code with no
 * MonoBehaviour of its own can start one; the object destroys itself once the wrapped coroutine
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class Coroutiner
{
    public static Coroutine StartCoroutine(IEnumerator iterationResult)
    {
        GameObject go = new GameObject("Coroutiner");
        CoroutinerInstance mb = go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;		
        return mb.ProcessWork(iterationResult);
    }
	
}

public class CoroutinerInstance : MonoBehaviour
{
    public Coroutine ProcessWork(IEnumerator iterationResult)
    {        
        return StartCoroutine(DestroyWhenComplete(iterationResult));
    }
     
    public IEnumerator DestroyWhenComplete(IEnumerator iterationResult)
    {
        // Yielding the inner coroutine holds back the Destroy below until the work has completed.
        yield return StartCoroutine(iterationResult);
        Destroy(this.gameObject);
    }     
}
