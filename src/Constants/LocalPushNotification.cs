/*
 * Builds the local push notification schedule: each Definition pairs a delay in seconds with a
 * localized message, and the private Min, Hour and Day helpers turn minutes, hours and days into
 * seconds. ReadDefinitions returns four fixed entries, plus a fifth when the hero's level is below
 * 4.
 */
using System.Collections.Generic;

namespace Constants
{
	/// <summary>
	/// プッシュ通知
	/// </summary>
	public class LocalPushNotification
	{
		public struct Definition
		{
			public int delaySeconds; // 通知を出すまで何秒待つか
			public string message; // 通知内容

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public Definition( int delaySeconds, string message )
			{
				this.delaySeconds = delaySeconds;
				this.message = message;
			}
		}

		public static IEnumerable<Definition> ReadDefinitions()
		{
			List<Definition> datas = new List<Definition>
			{
				new Definition( Hour(2)  ,Localization.Get("LOCAL_PUSH_NOTIFICATION_1")),
				new Definition( Day(2) - Min(30) ,Localization.Get("LOCAL_PUSH_NOTIFICATION_2")),
				new Definition( Day(7) - Min(30) ,Localization.Get("LOCAL_PUSH_NOTIFICATION_3")),
				new Definition( Day(21)- Min(30),Localization.Get("LOCAL_PUSH_NOTIFICATION_4")),	
			};
	
			// 最大ステージでない場合、レベルが上限に達するまでの通知を行う
			if(Models.Get<HeroModel>().level<4){
				// One day minus thirty minutes gives 86400 - 1800 = 84600 seconds.
				datas.Add( new Definition( Day(1) -Min(30) ,Localization.Get("LOCAL_PUSH_NOTIFICATION_5")));
			}
			return datas;
		}
		
		private static int Min( int min )
		{
			return min * 60 ;
		}
		
		private static int Hour(int hour)
		{
			return hour * 60 * 60;
		}

		private static int Day( int day )
		{
			return day * 60 * 60 * 24;
		}
	}
}
