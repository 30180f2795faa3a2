using UnityEngine;

/// <summary>
/// Plays a character's animations, listed with their fps in its metadata, on the sprite animator.
/// Each character's frames (Stand_0, Damage_1 ...) are in its own atlas, the prefab
/// "Characters/ID" (for example "Characters/Enemy Foo") holding a UIAtlas.
/// </summary>
public class CharacterAnimator : MonoBehaviour {
	public SpriteAnimator spriteAnimator;
	public CharacterMetadata characterMetadata;

	/// <summary>
	/// Returns null and leaves the sprite as it is when the metadata has no animation of that name.
	/// </summary>
	public AnimationInfo PlayAnimation(string animationName, bool loop, float timeScale)
	{
		var info = characterMetadata.animationInfoList.Find(i => i.name == animationName);
		if (info == null) {
			return null;
		}
		var atlasObject = Resources.Load("Characters/" + characterMetadata.id) as GameObject;
		spriteAnimator.Sprite.atlas = atlasObject.GetComponent<UIAtlas>();
		spriteAnimator.Play(info.name, info.fps * timeScale, loop);
		return info;
	}
}
