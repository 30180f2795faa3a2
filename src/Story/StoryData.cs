/*
 * On Start, logs an error-level message and builds a Stories, which is then discarded.
 */
using UnityEngine;

namespace Story
{
	public class StoryData : MonoBehaviour 
	{
		void Start ()
		{
			Debug.LogError ("故事");

			var stories = new Stories();
			
		
		}

	}
}
