using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Brings the enemies onto the home field (prefab "Home/Enemy", under the field's movable area),
/// keeps the list of those on it and their caches, and counts the spawn interval, also over the
/// time the game was closed.
/// </summary>
public class EnemyManager : MonoBehaviour {
	public class EnemyEnteringArgs : EventArgs {
	}

	public class EnemyExitingArgs : EventArgs {
		public Enemy enemy;
	}

	const string ENEMY_PREFAB_PATH = "Home/Enemy";
	// When the spawn interval was last counted (UTC ticks), so intervals passed while the game was
	// closed still bring their enemies.
	const string COUNTED_TIME_KEY = "EnemyManager CountedTime";

	/// <summary>
	/// Minutes between two enemies.
	/// </summary>
	public float intervalSpawnEnemy = 5f;

	public List<Enemy> enemies = new List<Enemy>();

	public event Action<Enemy> didSpawnEnemy = delegate{};
	public event Action<Enemy> didKillEnemy = delegate{};
	public event EventHandler<EnemyEnteringArgs> onEnemyEntering = delegate{};
	public event EventHandler<EnemyExitingArgs> onEnemyExiting = delegate{};

	Enemies _enemies;
	HomeField _field;
	GameObject _enemyPrefab;
	bool _addingByTime;
	float _elapsed;

	/// <summary>
	/// Must follow the field's creation: enemies stand in its movable area.
	/// </summary>
	public void Initialize()
	{
		_enemies = Linker.Get<Enemies>();
		_field = Linker.Get<HomeFieldManager>().field;
		_enemyPrefab = Resources.Load<GameObject>(ENEMY_PREFAB_PATH);
		enemies.Clear();
	}

	/// <summary>
	/// The enemies saved on the field come back where they stood, idle.
	/// </summary>
	public void LoadEnemy()
	{
		var metadatas = Metadatas.GetMetadatas<EnemyMetadata>().Where(m => m != null).ToList();
		foreach (var cache in _enemies.ReadEnemyCaches().ToArray()) {
			var metadata = metadatas.Find(m => m.id == cache.metadataId);
			var enemy = CreateEnemy(metadata, cache);
			enemy.transform.position = cache.position;
			enemy.Idle();
		}
	}

	/// <summary>
	/// One enemy for each whole interval since the interval was last counted, as far as the field
	/// has room under Constants.Enemy.maxPerWave. The first run only starts the count.
	/// </summary>
	public void AddEnemyByLeaveTime()
	{
		var now = DateTime.UtcNow;
		var saved = PlayerPrefs.GetString(COUNTED_TIME_KEY);
		if (saved == string.Empty) {
			SaveCountedTime(now);
			return;
		}
		var counted = new DateTime(long.Parse(saved), DateTimeKind.Utc);
		var intervals = (int)((now - counted).TotalMinutes / intervalSpawnEnemy);
		SaveCountedTime(counted.AddMinutes(intervals * intervalSpawnEnemy));

		var count = Mathf.Min(intervals, Constants.Enemy.maxPerWave - enemies.Count);
		for (var i = 0; i < count; i++) {
			AddEnemyByRnadom();
		}
	}

	/// <summary>
	/// From now on, one enemy each intervalSpawnEnemy (game time) while the field is under
	/// Constants.Enemy.maxPerWave.
	/// </summary>
	public void StartAddEnemyByTime()
	{
		_elapsed = 0f;
		_addingByTime = true;
	}

	void Update()
	{
		if (!_addingByTime) {
			return;
		}
		_elapsed += Time.deltaTime;
		if (_elapsed >= intervalSpawnEnemy * 60f) {
			_elapsed = 0f;
			SaveCountedTime(DateTime.UtcNow);
			if (enemies.Count < Constants.Enemy.maxPerWave) {
				AddEnemyByRnadom();
			}
		}
	}

	/// <summary>
	/// An enemy drawn by spawn rate enters the field from one of its spawn areas. Characters kept
	/// as their own prefab (bosses, tutorial: metadata.prefab set) are never drawn.
	/// </summary>
	public void AddEnemyByRnadom()
	{
		var metadata = SelectBySpawnRate();
		var cache = new FieldEnemyCache();
		cache.metadataId = metadata.id;
		var enemy = CreateEnemy(metadata, cache);
		enemy.transform.position = _field.SelectEnemySpawnPoint();
		_enemies.AddEnemyCache(enemy);
		enemy.Enter();
		didSpawnEnemy(enemy);
	}

	EnemyMetadata SelectBySpawnRate()
	{
		var candidates = Metadatas.GetMetadatas<EnemyMetadata>()
			.Where(m => m != null && string.IsNullOrEmpty(m.prefab))
			.ToArray();
		var rates = candidates.Select(m => m.spawnRate).ToArray();
		var r = UnityEngine.Random.Range(0f, rates.Sum());
		for (var i = 0; i < candidates.Length; i++) {
			if (r < rates[i]) {
				return candidates[i];
			}
			r -= rates[i];
		}
		return candidates[candidates.Length - 1];
	}

	Enemy CreateEnemy(EnemyMetadata metadata, FieldEnemyCache cache)
	{
		var go = Instantiate(_enemyPrefab) as GameObject;
		go.transform.parent = _field.movableArea.transform;
		go.transform.localScale = cache.localScale;

		var enemy = go.GetComponent<Enemy>();
		enemy.cache = cache;
		enemy.metadata = metadata;
		enemy.movableArea = _field.movableArea;

		enemy.willKilled += delegate {
			didKillEnemy(enemy);
		};
		enemy.onMessaging += delegate(object sender, Enemy.MessageArgs args) {
			if (args.message == "entering") {
				onEnemyEntering(this, new EnemyEnteringArgs());
			} else if (args.message == "exiting") {
				onEnemyExiting(this, new EnemyExitingArgs { enemy = enemy });
			}
		};
		// An erased enemy leaves the field: the list and the saved caches.
		enemy.onErase += delegate {
			enemies.Remove(enemy);
			_enemies.RemoveEnemyCache(enemy);
		};

		enemies.Add(enemy);
		return enemy;
	}

	void SaveCountedTime(DateTime time)
	{
		PlayerPrefs.SetString(COUNTED_TIME_KEY, time.Ticks.ToString());
	}
}
