using System;

/// <summary>
/// Marks a field of a CacheModel.Cache that CacheModel saves and reads back.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoSerializeAttribute : Attribute {
}
