/*
 * Keeps one process-wide registry from entity ID to entity, filled by RegisterEntity and queried
 * by ID; the first entity registered under an ID wins and later ones with that ID are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityType<entity_type>
{
    public entity_type target;
    public string name;
}

public class EntityManager
{
    private static EntityManager instance;
    Dictionary<int, BaseGameEntity> m_EntityMap = new Dictionary<int, BaseGameEntity>();

    public BaseGameEntity GetEntityFromID(int ID)
    {
        // Linear scan over the map; returns null when no entry has this ID.
        foreach (KeyValuePair<int, BaseGameEntity> index in m_EntityMap)
        {
            if (index.Key == ID)
            {
                return index.Value;
            }
        }
        return null;
    }

    public void RemoveEntity(BaseGameEntity pEntity)
    {
        foreach (KeyValuePair<int, BaseGameEntity> index in m_EntityMap)
        {
            if (index.Value == pEntity)
            {
                m_EntityMap.Remove(index.Key);
                // Leaving the loop right after Remove matters: continuing to enumerate a
                // Dictionary changed mid-loop throws InvalidOperationException.
                break;
            }
        }
    }

    public void RegisterEntity(BaseGameEntity NewEntity)
    {
        if (!m_EntityMap.ContainsKey(NewEntity.ID()))
        {
            m_EntityMap.Add(NewEntity.ID(), NewEntity);
        }
    }


    public static EntityManager Instance()
    {
        if (instance == null)
        {
            instance = new EntityManager();
        }
        return instance;
    }
}
