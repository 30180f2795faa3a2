using UnityEngine;

/// <summary>
/// Social sharing service. The home screen gives it the hero on the field, whom the posts are
/// about.
/// </summary>
public class SocialNetworks : MonoBehaviour {

    public HeroMetadata currentHeroMetadata;
}
