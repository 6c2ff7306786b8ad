/*
 * Keeps one child object per entity id under this object, and reconciles them against each new
 * array of entity messages. Ids missing from the array lose their objects, ids already known keep
 * theirs, and new ids are built from a Resources prefab at this object's pose. Once the cell's
 * item reports it has loaded, each entity object copies its collider, pose and call-to-action
 * container from the matching "entity_<id>" object inside the item.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Items;

public class MultiEntityItem : MonoBehaviour
{
    public Dictionary<int, GameObject> Entities { get; private set; }

    public void InitializeWithEntities(EntityMessage[] entities)
    {
        // These are the incoming ids, used only to test which existing entities must go.
        HashSet<int> newEntities = new HashSet<int>();

        foreach (var message in entities)
        {
            newEntities.Add(message.entityId);
        }

        // Permanently delete those entities that don't exist anymore
        if (Entities != null)
        {
            foreach (var existingEntityId in Entities.Keys)
            {
                if (!newEntities.Contains(existingEntityId))
                {
                    // Only the object is destroyed here; the dictionary is replaced below, so it
                    // is not changed while this loop reads its keys.
                    Destroy(Entities[existingEntityId]);
                }
            }
        }

        var previousEntities = Entities;
        Entities = new Dictionary<int, GameObject>();

        foreach (var message in entities)
        {
            // On the first call previousEntities is null, so every id in the array is built fresh.
            if (previousEntities == null || !previousEntities.ContainsKey(message.entityId))
            {
                GameObject entityObject = null;
                var prefab = Resources.Load(message.archetypePrefabName);
                // If the prefab name does not load, null is stored under the id. The id is still
                // tracked, and HandleCellItemLoaded skips it.
                if (prefab != null)
                {
                    entityObject = (GameObject)Instantiate(prefab, gameObject.transform.position, gameObject.transform.rotation);
                    entityObject.transform.parent = gameObject.transform;

                    var entityBehaviour = entityObject.GetOrAddComponent<EntityBehaviour>();
                    entityBehaviour.InitWithMessage(message);
                }

                Entities[message.entityId] = entityObject;
            }
            else
            {
                Entities[message.entityId] = previousEntities[message.entityId];
            }
        }

        var cell = gameObject.GetComponent<Cell>();
        if (cell != null && cell.item != null)
        {
            cell.item.CellItemLoaded += HandleCellItemLoaded;
        }
    }

    void HandleCellItemLoaded()
    {
        var cellItem = gameObject.GetComponent<Cell>().item;
        // The handler unsubscribes itself, so one subscription copies the prefab data once.
        cellItem.CellItemLoaded -= HandleCellItemLoaded;

        foreach (var kvp in Entities)
        {
            int entityId = kvp.Key;
            GameObject instance = kvp.Value;
            // The reference is found by name, so entity id 7 is matched with a child named
            // "entity_7".
            GameObject entityInPrefab = cellItem.gameObject.FindRecursively("entity_" + entityId);

            if (entityInPrefab != null && instance != null)
            {
                // Copy BoxCollider from reference in prefab
                var collider = entityInPrefab.GetComponent<Collider>();
                if (collider != null)
                {
                    // After the copy the prefab's own collider is disabled, so only the instance's
                    // copy stays active. Its lossyScale becomes the instance's localScale, which
                    // equals the world scale only while this parent object has unit scale.
                    PrefabMerge.CopyComponent(collider, instance);
                    collider.enabled = false;
                    instance.transform.position = collider.gameObject.transform.position;
                    instance.transform.rotation = collider.gameObject.transform.rotation;
                    instance.transform.localScale = collider.gameObject.transform.lossyScale;
                }

                // Copy CTA container from reference in prefab
                var ctaContainer = entityInPrefab.transform.FindChild("CTAContainer");
                if (ctaContainer != null)
                {
                    // Reparenting moves the container out of the item prefab and under the entity
                    // instance, so it follows that instance.
                    ctaContainer.parent = instance.transform;
                }
            }
        }
    }
}
}
