/*
 * In debug builds only, adds a hidden debug window to this object; the window appears when
 * DoOnShake raises onShake. The window has a home tab and the shared tab from DebuDebug. The home
 * tab's controls capture the EnemyManager, the HomeScreen and a local toggle flag when the panel
 * is built, so they act on those same instances afterwards. The level buttons rewrite the hero's
 * level and experience, then either play the level-up sequence or switch to the Story screen.
 */
using System;
using System.Linq;
using UnityEngine;

public class HomeDebug : MonoBehaviour
{
    private void Start()
    {
        // In release builds this returns here, so no window and no shake handler are ever added.
        if (!Debug.isDebugBuild) return;

        DebugGUI.Window window = gameObject.AddComponent<DebugGUI.Window>();
        // The window starts hidden. Only the shake handler below makes it visible, and nothing in
        // this class hides it again.
        window.visible = false;

        gameObject.AddComponent<DoOnShake>().onShake += delegate {
            window.visible = true;
        };

        window.controls.Add(new DebugGUI.TabControl(new DebugGUI.TabPage[] {
            new DebugGUI.TabPage("Home", homePanel),
            new DebugGUI.TabPage("共通", DebuDebug.commonPanel),
        }));
    }

    private DebugGUI.Control homePanel
    {
        get {
            var panel = new DebugGUI.Panel();
            
            // Looked up once, when the panel is built. The slider's closures keep this reference.
            var enemyManager = FindObjectOfType<EnemyManager>();
            panel.controls.Add(new DebugGUI.Slider("spawn interval", 0.01f, 5f, delegate { return enemyManager.intervalSpawnEnemy; }, delegate(float v) {
                if (enemyManager.intervalSpawnEnemy != v) {
                    enemyManager.intervalSpawnEnemy = v;
                }
            }));

            var homeScreen = Linker.Get<HomeScreen>();

            // A local flag captured by the label, the toggle button and the level buttons below,
            // so all three share one value.
            var showEnterExitAnimation = false;
            panel.controls.Add(new DebugGUI.LabelField("レベルアップ演出", delegate { return (showEnterExitAnimation ? "ON" : "OFF"); }));
            panel.controls.Add(new DebugGUI.Button("切り替え", delegate {
                showEnterExitAnimation = !showEnterExitAnimation;
            }));
            
            panel.controls.Add(new DebugGUI.LabelField("主人公のレベル変更", string.Empty));

            var perLine = 5;
            var levels = Enumerable.Range(1, (int)Constants.Level.max);
            // Levels 1 to Level.max are grouped five per row by (i - 1) / 5. For example, levels 1
            // to 5 fall in group 0 and levels 6 to 10 in group 1. Each group becomes one ListBox.
            var groupByLevel = levels.GroupBy(i => (i - 1) / perLine);
            foreach (var items in groupByLevel) {
                panel.controls.Add(new DebugGUI.ListBox(string.Empty,
                    items.Select(i => new DebugGUI.ListBoxOption("Lv." + i, i)).ToArray(),
                    delegate(DebugGUI.ListBoxOption opt) {
                        var heroModel = Models.Get<HeroModel>();
                        heroModel.level = (int)opt.value;
                        // Total experience is set to the amount the chosen level requires, so
                        // level and experience agree.
                        heroModel.totalExp = Constants.Level.CalcRequiredTotalExpFor(heroModel.level);
                        if (showEnterExitAnimation) {
                            homeScreen.Levelup();
                        } else {
                            Linker.Get<ScreenRoot>().ChangeScreen("Story");
                        }
                    }
                ));
            }
            panel.controls.Add(new DebugGUI.Button("全てのキャラクター開放", delegate {
                var characterMetadatas = Metadatas.SeekAssignables<CharacterMetadata>();
                foreach (var metadata in characterMetadatas) {
                    Linker.Get<Enemies>().AddDefeatCountForDebug(metadata as EnemyMetadata);
                    metadata.ForceUnlock();
                }
            }));

            panel.controls.Add(new DebugGUI.Button("EnemyBooster 50個", delegate {
                Linker.Get<Inventory>().enemyBooster.Acuire(50);
                Linker.Get<HeroStatusWidget>().Refresh();
            }));

            panel.controls.Add(new DebugGUI.Button("飯のレベルを上げる", delegate {
                var table = Linker.Get<DishTable>();

                foreach (var holder in table.dishHolders) {
                    if(holder.dish == null) continue;
                    // Each holder that has a dish upgrades it 100 times. Empty holders are
                    // skipped.
                    for(var i = 0; 100 > i; i++)
                    {
                        holder.dish.UpGrade();
                    }
                }
            }));

            return panel;
        }
    }
}
