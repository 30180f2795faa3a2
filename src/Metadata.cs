/*
 * An empty ScriptableObject base. Metadatas loads its subclasses and groups them by concrete type.
 */
using UnityEngine;

public class Metadata : ScriptableObject {

}
