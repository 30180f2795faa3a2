/// <summary>
/// Something whose animation a state can play by name, without knowing the character's type.
/// </summary>
public interface IAnimatable {
	void PlayAnimation(string animationName);
}
