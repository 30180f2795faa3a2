/*
 * A saved model that stores the UTC start point of the ad-dialog wait period under one save key.
 * It serializes that start point through DateTimeSerializer. UnityAdsDialogOn measures elapsed
 * time from this value.
 */
using UnityEngine;
using System.Collections;
using System;

public class UnityAdsDialogControl : MonoBehaviour, IModel
{
	public DateTime StartTimePoint;
	
	public string GetSaveKey()
	{
		return ("UnityAdsTime_wave");
	}

	public void OnInitialize()
	{
	}

	/// <summary>
	/// Saves into a Hashtable under "Start_Time_Point". OnLoad reads the same key back.
	/// </summary>
	public object OnSave()
	{
		var dictionary = new System.Collections.Hashtable();

		dictionary.Add("Start_Time_Point",DateTimeSerializer.Serialize(this.StartTimePoint));
		return dictionary;	
	}

	public void OnLoad(object source)
	{
		var dictionary = source as System.Collections.IDictionary;	
		var date0Json = dictionary["Start_Time_Point"];
		this.StartTimePoint = DateTimeSerializer.Deserialize(date0Json);
	}

	/// <summary>
	/// Restarts the waiting period from the current UTC time.
	/// </summary>
	public void SetPreviousEndTime()
	{
		StartTimePoint = System.DateTime.UtcNow;

	}



}
