using UnityEngine;

/// <summary>
/// The collection screen's detail frame of an enemy (tagged "Detail Frame Enemy"); _metadata is
/// the enemy it shows, read by the side-story buttons inside it.
/// </summary>
public class CollectionDetailFrameEnemy : MonoBehaviour {

    public EnemyMetadata _metadata;
}
