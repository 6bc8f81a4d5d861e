/*
 * Loads a named asset from Resources asynchronously, checks each frame until it is done, then
 * passes it to the callback as a GameObject, or null otherwise.
 */
using UnityEngine;
using System.Collections;

public class ResourcesLoadManager : AbstractManager<ResourcesLoadManager>
{
    public void ResourceLoad(string name, HandlerObject Finish)
    {
        StartCoroutine(LoadCoroutine(name, Finish));
    }

    IEnumerator LoadCoroutine(string name, HandlerObject Finish)
    {
        ResourceRequest re = Resources.LoadAsync(name);
        while (!re.isDone)
        {
            yield return 0;
        }

        Finish(re.asset as GameObject);
    }
}
