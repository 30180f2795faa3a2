using UnityEngine;

/// <summary>
/// Puts the field's hero (prefab "Home/Hero") into the movable area, showing the field's hero
/// metadata.
/// </summary>
public class HeroManager : MonoBehaviour {
	const string HERO_PREFAB_PATH = "Home/Hero";

	GameObject _heroPrefab;
	Hero _hero;
	HeroMetadata _currentMetadata;

	public Hero hero { get { return _hero; } }
	public HeroMetadata currentMetadata { get { return _currentMetadata; } }

	public void Initialize()
	{
		_heroPrefab = Resources.Load<GameObject>(HERO_PREFAB_PATH);
	}

	/// <summary>
	/// The hero stands at a random point of the area, idle until told to enter. The prefab's
	/// StateManager has no default state: Idle is entered here, once the metadata is known.
	/// </summary>
	public void CreateHero(HeroMetadata metadata, Area area)
	{
		_currentMetadata = metadata;

		var go = Instantiate(_heroPrefab) as GameObject;
		go.transform.parent = area.transform;
		go.transform.localScale = Vector3.one;
		go.transform.position = area.GetRandomPoint();

		_hero = go.GetComponent<Hero>();
		_hero.movableArea = area;
		_hero.animator.characterMetadata = metadata;
		_hero.stateManager.ChangeState("Idle");
	}
}
