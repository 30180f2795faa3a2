namespace BoardStory {
	/// <summary>
	/// The story board; startFlag is raised once the first experience of the session was gained.
	/// </summary>
	public class BoardStoryControl {
		public bool startFlag;
	}
}
