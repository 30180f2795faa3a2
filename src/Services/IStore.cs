/// <summary>
/// A billing store: gives the product of an id.
/// </summary>
public interface IStore {
    IStoreProduct GetProduct(string id);
}
