/*
 * Wraps two shared models for enemy bookkeeping: per-enemy defeat counters kept in CountModel, and
 * a list of FieldEnemyCache entries kept in CacheModel under one fixed key. Both models are
 * fetched in Start, so every other method needs Start to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CountModel = FulcrumFramework.CountModel;

public class Enemies : MonoBehaviour {
	private CountModel _countModel;
	private CacheModel _cacheModel;
	private readonly string FIELD_ENEMY_CACHE_KEY = "field_enemy";

	void Start()
	{
		_countModel = Models.Get<CountModel>();
		_cacheModel = Models.Get<CacheModel>();
	}

	public bool IsNew(EnemyMetadata metadata)
	{
		return metadata.isLocked;
	}

	public void Discover(EnemyMetadata metadata)
	{
		metadata.ForceUnlock();
	}

	public int GetDefeatCount(EnemyMetadata metadata)
	{
		return Defeat(metadata).count;
	}

	public void AddDefeatCount(EnemyMetadata metadata)
	{
		Defeat(metadata).count++;
	}

	public void AddDefeatCountForDebug(EnemyMetadata metadata)
	{
		if (metadata == null) return;
		Defeat(metadata).count += 10;
	}

	/// <summary>
	/// Builds the counter key by appending " Defeat" to the metadata id, so id "a1" reads and
	/// writes the item "a1 Defeat".
	/// </summary>
	CountModel.Item Defeat(EnemyMetadata metadata)
	{
		return _countModel.Select(metadata.id + " Defeat");
	}

	public void DiscoverAll()
	{
		foreach(var i in Metadatas.GetMetadatas<EnemyMetadata>()) {
			Discover(i);
		}
	}

	public IEnumerable<FieldEnemyCache> ReadEnemyCaches()
	{
		return _cacheModel.ReadCaches<FieldEnemyCache>(FIELD_ENEMY_CACHE_KEY);
	}

	public void AddEnemyCache(Enemy enemy)
	{
		_cacheModel.AddCache<FieldEnemyCache>(FIELD_ENEMY_CACHE_KEY, enemy.cache);
	}

	public void RemoveEnemyCache(Enemy enemy)
	{
		_cacheModel.RemoveCache<FieldEnemyCache>(FIELD_ENEMY_CACHE_KEY, enemy.cache);
	}
}
