/*
 * Scene component for one home field. It exposes the area where the hero may move and the areas
 * where enemies spawn, and plays a touch effect wherever the movable area reports a touch. Awake
 * attaches the touch detector to the movable area. Awake also hides a child button group when the
 * remote check status is false.
 */
using UnityEngine;
using System;

public class HomeField : MonoBehaviour
{
    public DishTable dishTable;
    public Area movableArea;
    public Area[] enemySpawnAreas;

    HeroManager _heroManager;
    MovableAreaTouchDetector _movableAreaTouchDetector;

    void Awake()
    {
        _movableAreaTouchDetector = movableArea.gameObject.AddComponent<MovableAreaTouchDetector>();
        _movableAreaTouchDetector.touched += OnTouched;

        // ライン関係
        if (!Linker.Get<AdultRemoteChecker>().Status) {
            this.GetComponentInChildren<LineButton>().transform.parent.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        _heroManager = Linker.Get<HeroManager>();
    }

    void OnTouched(object sender, MovableAreaTouchedEventArgs args)
    {
        // エフェクト作成
        var go = Effects.Create("Touch Effect");
        // The effect is parented to the field, so it is destroyed along with the field. Its scale
        // is reset, and it is then placed at the touched world position.
        go.transform.parent = this.transform;
        go.transform.localScale = Vector3.one;
        go.transform.position = args.targetPosition;
    }

    public Vector3 SelectMovablePoint()
    {
        return movableArea.GetRandomPoint();
    }

    public Vector3 SelectEnemySpawnPoint()
    {
        // The integer form of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1. Each area is equally likely, whatever its size.
        var index = UnityEngine.Random.Range(0, enemySpawnAreas.Length);
        return enemySpawnAreas[index].GetRandomPoint();
    }
}
