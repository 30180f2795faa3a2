/*
 * Picks and creates the field prefab for a stage number. Initialize must run first: it loads every
 * FieldMetadata sorted by order. CreateField then cycles through that sorted list and replaces any
 * field created before.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HomeFieldManager : MonoBehaviour
{
    private List<FieldMetadata> _metadatas;
    private FieldMetadata _metadata;
    private HomeField _field;

    private HeroModel _heroModel;

    public FieldMetadata metadata
    {
        get { return _metadata; }
        set { _metadata = value; }
    }

    public HomeField field
    {
        get { return _field; }
    }

    public void Initialize() {
        _metadatas = Metadatas.GetMetadatas<FieldMetadata>().OrderBy(data => data.order).ToList<FieldMetadata>();
    }

    public void CreateField(int heroLevel)
    {
        // Stage numbers map onto the sorted list in a cycle. With 8 fields, stage 1 gives index 0,
        // stage 8 gives index 7, and stage 9 gives index 0 again.
        metadata = _metadatas [(heroLevel - 1) % _metadatas.Count];

        if (Debug.isDebugBuild) Debug.Log("Create Field: " + metadata.title);

        if (_field) Destroy(_field.gameObject);
        // The prefab is loaded from Resources by the metadata title plus " Field", so the prefab
        // names must follow that pattern.
        var go = Instantiate(Resources.Load<GameObject>("Home FIelds/" + metadata.title + " Field")) as GameObject;
        go.transform.parent = this.transform;
        // The field is placed 10 units along z from the manager, at unit scale.
        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, 10);
        go.transform.localScale = Vector3.one;
        _field = go.GetComponent<HomeField>();
    }
}
