// Stand-in for the iTween plug-in (not rebuilt here): MoveTo moves an object to a point over the
// seconds given.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = Math.Min(elapsed / time, 1f);
        transform.position = from + (to - from) * done;
        if (done >= 1f) Destroy(this);
    }
}
