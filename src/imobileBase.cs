/*
 * Holds the partner and media id constants that the ad control subclasses inherit.
 */
using UnityEngine;

public class imobileBase : MonoBehaviour {

	protected const string partnerId = "YOUR_PARTNER_ID";
	protected const string mediaId = "YOUR_MEDIA_ID";
}
