using System;
using System.Globalization;

/// <summary>
/// A date as a JSON string (round-trip format, UTC) and back.
/// </summary>
public static class DateTimeSerializer {
	public static object Serialize(DateTime dateTime) {
		return dateTime.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
	}

	public static DateTime Deserialize(object json) {
		return DateTime.Parse((string)json, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
	}
}
