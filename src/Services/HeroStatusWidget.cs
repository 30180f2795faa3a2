using System.Collections;
using UnityEngine;

/// <summary>
/// The hero's status on the home screen: how many enemy boosters (colognes) are held. Using one
/// calls enemies onto the field up to Constants.Enemy.maxPerWave.
/// </summary>
public class HeroStatusWidget : MonoBehaviour {

    public UILabel enemyBoosterCountLabel;

    IEnumerator Start() {
        // Inventory reads its model in its own Start, so the count is shown a frame later.
        yield return null;
        Refresh();
    }

    public void Refresh() {
        enemyBoosterCountLabel.text = Linker.Get<Inventory>().enemyBooster.count.ToString();
    }

    public void ConsumeEnemyBooster() {
        Linker.Get<Inventory>().enemyBooster.count -= 1;

        var enemyManager = Linker.Get<EnemyManager>();
        int need = Constants.Enemy.maxPerWave - enemyManager.enemies.Count;
        for (int i = 0; i < need; i++) {
            enemyManager.AddEnemyByRnadom();
        }

        Refresh();
    }
}
