/*
 * Gives named access to four counted items in the shared CountModel, each looked up by key on
 * every read. The model is fetched in Start, so these properties need Start to have run first.
 */
using UnityEngine;

using System.Linq;

using CountModel = FulcrumFramework.CountModel;

/// <summary>
/// 道具管理クラス
/// </summary>
public class Inventory : MonoBehaviour
{

    private CountModel _countModel;


    void Start()
    {
        _countModel = Models.Get<CountModel>();
    }

    public CountModel.Item freeEnemyBooster { get { return _countModel.Select("FreeEnemyBooster"); } }
    public CountModel.Item enemyBooster { get { return _countModel.Select("EnemyBooster"); } }
    public CountModel.Item gainExpTicket { get { return _countModel.Select("GainExpTicket"); } }
    public CountModel.Item gainRarityTicket { get { return _countModel.Select("GainRarityTicket"); } }
}
