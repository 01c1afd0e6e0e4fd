/*
 * Static registry of pools, one per prefab. New creates a pool for a prefab or grows an existing
 * one. Spawn finds the pool by prefab reference, while Unspawn finds it through the instance's
 * IDTag. A pool's ID is its index in ObjectPoolArray when it is added, and that array is rebuilt
 * from ObjectList after each addition so the two stay in step.
 */
using Boo.Lang;
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class ObjectPoolManager : MonoBehaviour
{
    [NonSerialized]
    public static ObjectPoolManager ManagerInstance;
    [NonSerialized]
    public static GameObjectPool[] ObjectPoolArray = new GameObjectPool[0];
    [NonSerialized]
    public static UnityScript.Lang.Array ObjectList = new UnityScript.Lang.Array();
    
    public static void Clear()
    {
        foreach (GameObjectPool pool in ObjectPoolArray)
        {
            pool.Clear();
        }
        
        // The pools are cleared first so their instances are deactivated before the references are
        // dropped.
        ObjectPoolArray = new GameObjectPool[0];
        ObjectList = new UnityScript.Lang.Array();
    }
    
    public virtual void UnspawnCoroutine()
    {
    }
    
    public static void Init()
    {
        foreach (GameObjectPool pool in ObjectPoolArray)
        {
            pool.Clear();
        }
        
        ObjectPoolArray = new GameObjectPool[0];
        
        ObjectList = new UnityScript.Lang.Array();
    }
    
    public static void New(Transform obj, int num)
    {
        New(obj.gameObject, num);
    }
    
    public static void New(GameObject obj, int num)
    {
        bool recycled = false;
        
        int count = 0;
        int count2 = 0;
        int id = 0;
        
        if (ObjectPoolArray.Length > 0)
        {
            // If several pools share the prefab, the last match wins. When none matches, count
            // ends at the number of pools, which becomes the new pool's ID and index.
            foreach (GameObjectPool pool in ObjectPoolArray)
            {
                if (pool.GetPrefab() == obj)
                {
                    count2 = count;
                    recycled = true;
                    id = count;
                }
                
                count++;
            }
        }
        
        if (!recycled) id = count;
        
        if (!recycled)
        {       
            GameObjectPool objectPool = null;
            bool boolean = default(bool);
            
            // Prefabs with children are toggled recursively so that the child objects also change
            // their active state.
            if (obj.transform.childCount > 0) boolean = true;
            else boolean = false;
            
            objectPool = new GameObjectPool(obj, num, null, boolean, id);
            objectPool.PrePopulate(num);
                    
            ObjectList.Add(objectPool);           
            ObjectPoolArray = (GameObjectPool[])ObjectList.ToBuiltin(typeof(GameObjectPool));
        } else 
        {
            // Example: a pool with 3 instances, all available, and num 2 gets PrePopulate(5),
            // which pops 3 and creates 2, leaving 5 in total.
            int spawnNum = ObjectPoolArray[count2].GetTotalCount();
            ObjectPoolArray[count2].PrePopulate(num + spawnNum);
        }
    }
    
    public static Transform Spawn(Transform @object, Vector3 pos, Quaternion rot)
    {
        Transform spawned = null;
        
        foreach (GameObjectPool pool in ObjectPoolArray)
        {            
            // Matching is by prefab reference, so callers pass the prefab, not a spawned instance;
            // null is returned when no pool matches.
            if (pool.GetPrefab() == @object.gameObject) 
            {
                spawned = pool.Spawn(pos, rot).transform;
                
                break;
            }
        }
        
        return spawned;
    }
    
    public static GameObject Spawn(GameObject @object, Vector3 pos, Quaternion rot)
    {
        GameObject spawned = null;
        
        foreach (GameObjectPool pool in ObjectPoolArray)
        {
            if (pool.GetPrefab() == @object) 
            {
                spawned = pool.Spawn(pos, rot);
                
                break;
            }
        }
        
        return spawned;
    }
    
    public static bool Unspawn(GameObject obj)
    {
        bool success = false;
        // obj must carry an IDTag from a pool's Spawn, otherwise GetComponent returns null and
        // reading ID throws.
        int objID = obj.GetComponent<IDTag>().ID;

         foreach (GameObjectPool pool in ObjectPoolArray)
         {
             if (pool.ID == objID) 
             {
                // The pool's false result for an already-available object is ignored, so success
                // only means that a pool with this ID exists.
                pool.Unspawn(obj);
                success = true;
                break;
             }
         }
         
         if (!success) Debug.Log("no match " + objID);
         
         return success;
    }
}
