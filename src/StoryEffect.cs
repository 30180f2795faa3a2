using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays a named visual effect on this transform and raises Finished when done.
/// </summary>
public class StoryEffect : MonoBehaviour
{
    // Constants
    private const string shakeFrontBack = "shake_front_back";

    // Functions

    public event EventHandler Finished;

    public void Play(string type)
    {
        // Any running shake is cut short, its tween removed, and the scale is put back to one so it
        // does not stay enlarged.
        StopAllCoroutines();
        var running = GetComponent<TweenScale>();
        if (running != null)
        {
            Destroy(running);
        }

        this.transform.localScale = Vector3.one;

        if (type == shakeFrontBack)
        {
            StartCoroutine("ShakeFrontBack");
            return;
        }

        // Any other type has nothing to play, so Finished is raised at once; a shake raises it when
        // it ends.
        if (Finished != null)
        {
            Finished(this, EventArgs.Empty);
        }
    }

    IEnumerator ShakeFrontBack()
    {
        var scale = gameObject.AddComponent<TweenScale>();
        var finished = false;

        scale.from = new Vector3(1f, 1f, 1f);
        scale.to = new Vector3(1.1f, 1.1f, 1.1f);
        scale.duration = 0.1f;
        scale.AddOnFinished(() =>
        {
            finished = true;
        });

        // Six legs of 0.1 seconds, forward then back three times, end at scale one after about 0.6
        // seconds.
        for (var i = 0; i < 6; i++)
        {
            if (i % 2 == 0)
            {
                scale.PlayForward();
            }
            else
            {
                scale.PlayReverse();
            }

            // Cleared after starting each leg and waited on until the tween's finish callback sets
            // it.
            finished = false;

            while (!finished)
            {
                yield return null;
            }
        }

        Destroy(scale);

        if (Finished != null)
        {
            Finished(this, EventArgs.Empty);
        }
    }
}
