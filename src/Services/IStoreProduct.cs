/// <summary>
/// A product of a store, as the shop shows it; Buy starts its purchase.
/// </summary>
public interface IStoreProduct {
    string title { get; }
    string description { get; }
    string price { get; }
    void Buy();
}
