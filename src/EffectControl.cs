/*
 * Drives a position tween on an effect object. Under a parent named Shock(Clone), the tween stops
 * after 0.4 seconds and the effect recenters. PosReSet destroys the tween and rebuilds it 1.5
 * seconds later, sliding from y 20 to y -8 at the current x.
 */
using UnityEngine;
using System.Collections;

public class EffectControl : MonoBehaviour {

	void Start ()
    {
       if (gameObject.transform.parent.name == "Shock(Clone)")
        {
            StartCoroutine("StopEffect");
        }
    }

    private IEnumerator StopEffect()
    {
            yield return new WaitForSeconds(0.4f);
         
                gameObject.GetComponent<TweenPosition>().enabled = false;
                gameObject.transform.localPosition = Vector3.zero;
            
    }
    //続けて攻撃した場合エフェクトの位置リセット
    public void PosReSet()
    {

        StartCoroutine("PosReStart");
    }
    private IEnumerator PosReStart()
    {
        Destroy(gameObject.GetComponent<TweenPosition>());
        yield return new WaitForSeconds(1.5f);
        TweenPosition Tweenpos = gameObject.AddComponent<TweenPosition>();
        Tweenpos.from =
                new Vector3(
                        gameObject.transform.localPosition.x
                        , 20
                        , 1
                    );
        Tweenpos.to =
                new Vector3(gameObject.transform.localPosition.x
                , -8
                , 1
                );
        Tweenpos.duration =1;
        // Registering PosReSet on the new tween's finish makes the cycle repeat, since each finish
        // destroys that tween and builds another.
        EventDelegate.Add(Tweenpos.onFinished, PosReSet);
    }
}
