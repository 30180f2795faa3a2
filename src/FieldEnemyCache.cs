/*
 * Serializable record of one field enemy; each new instance gets a uniform random scale between
 * 0.9 and 1.1 on every axis.
 */
using UnityEngine;

public class FieldEnemyCache : CacheModel.Cache {
	[AutoSerializeAttribute]
	public string metadataId;
	[AutoSerializeAttribute]
	public Vector3 position = Vector3.one * 10;
	[AutoSerializeAttribute]
	public Vector3 localScale = Vector3.one;

	public FieldEnemyCache()
	{
		var randRange = 0.1f;
		var r = Random.Range(1 - randRange, 1 + randRange);
		this.localScale = new Vector3(r, r, r);
	}
}
