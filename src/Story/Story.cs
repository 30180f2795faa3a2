/*
 * Parses story JSON from a text resource into Stories, one Story per entry, each holding its Line
 * list. Stories picks the resource path, Story reads fixed keys, and Line reads one dictionary per
 * line. A Story also derives its side story flag, chapter number, voice index and character name
 * from its name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace Story
{
	
	public class Stories
	{
		public readonly List<Story> list = new List<Story>();
		public Stories()
		{
			//Load Resources
			var textResource = "Story/Text/story";

			// When the AdultRemoteChecker Status is false, "Story/Text/story_iOS" is loaded
			// instead of "Story/Text/story".
			if (!Linker.Get<AdultRemoteChecker>().Status)
			{
				textResource += "_iOS";
			}

			var story = Resources.Load(textResource) as TextAsset;
			var dictionary = Json.Deserialize(story.text) as Dictionary<string, object>;
			// The JSON root must be an object with a "stories" array, and each entry becomes one
			// Story in file order.
			var storis = dictionary["stories"] as IList;
			foreach (var i in storis)
			{
				this.list.Add(new Story(i as Dictionary<string, object>));
			}

		
		}
	}
	public class Story
	{
		public readonly string _Name;
		public readonly string title;
		public readonly string description;
		public readonly string thumbnail;
		public readonly string condition;

		public readonly bool isSideStory;

		public readonly int sideStoryIndex;
		
		public readonly string ChapterNumber;

		public readonly int VoiceIndex;

		public readonly string CharacterName;


		public readonly List<Line> list = new List<Line>();

		public Story(Dictionary<string, object> story)
		{
			if (Debug.isDebugBuild)
				Debug.Log(story["name"]);

			_Name = story["name"] as string;
			title = story["title"] as string;
			description = story["description"] as string;
			thumbnail = story["thumbnail"] as string;
			condition = story["condition"] as string;

			foreach (var i in story["lines"] as IList)
			{
				this.list.Add(new Line(i as Dictionary<string, object>));
			}

			// 有沒有SideStory
			var name = _Name.ToLower();
			// A name containing "side" in any case marks a side story, and its last character is
			// parsed as the index, so "abc_side2" gives 2. A last character that is not a digit
			// makes int.Parse throw.
			if (name.IndexOf("side") != -1)
			{
                
				isSideStory = true;
				sideStoryIndex = int.Parse(name.Substring(name.Length - 1));



			}else{
				isSideStory = false;
				sideStoryIndex = 0;
				
			}

            if (isSideStory)
            {
                ChapterNumber = _Name.Substring(_Name.Length - 1);
                // For "Abc_Side2", CharacterName is "abc", the lowercased text before the first
                // underscore, and ChapterNumber is "2".
                var spaceIndex = _Name.IndexOf("_");
                var cha = _Name.Substring(0, spaceIndex);
                CharacterName = cha.ToLower();

            }else{
 	
			    var LowerName = _Name.ToLower();
			    // For a main story, "story12" gives VoiceIndex 12 and ChapterNumber "12", and a
			    // name not starting with "story" gives 0.
			    VoiceIndex = LowerName.StartsWith("story") ? int.Parse(LowerName.Replace("story", string.Empty)) : 0;
			    ChapterNumber = VoiceIndex.ToString();

                
            }



        }

    }



	public class Line
	{
		public readonly string charName;
		public readonly string text;
		public readonly string bg;
		public readonly string left;
		public readonly string center;
		public readonly string right;
		public readonly string bgm;
		public readonly string playerVoice;

		public readonly string jump;

		public readonly string grilEffect;

		public readonly string bgChange;

		public readonly string grilEffectType;

		public readonly string autoPlay;

		public Line(Dictionary<string, object> dict)
		{
			charName = dict["charname"] as string;
			// Literal backslash-n sequences are removed from the text, not turned into line
			// breaks.
			text = (dict["text"] as string).Replace("\\n", string.Empty);
			bg = dict["bg"] as string;
			left = dict["left"] as string;
			center = dict["center"] as string;
			right = dict["right"] as string;
			bgm = dict["bgm"] as string;
			// The "VioceNumber" value is appended to the "voice" string, so "v" and 3 give "v3".
			playerVoice = (dict["voice"] as string) + dict["VioceNumber"];
			jump = dict["Jump"] as string;
			grilEffect = dict["Gril Effect"] as string;
			bgChange = dict["BGChange"] as string;
			grilEffectType = dict["Gril Effect Type"] as string;
			autoPlay = dict["Auto Play"] as string;


		}
	}

}
