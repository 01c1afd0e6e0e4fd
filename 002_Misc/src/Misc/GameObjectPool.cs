/*
 * Recycles instances of one prefab so they can be reused instead of created again. Spawn pops a
 * deactivated instance from the available stack, then moves and reactivates it; when the stack is
 * empty it instantiates a new one, tags it with the pool ID and records it in the all list.
 * Unspawn deactivates an instance and pushes it back. The counts come from those two collections,
 * and SetActive toggles either the whole hierarchy or only the root.
 */
using Boo.Lang;
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameObjectPool
{
    private GameObject prefab;
    /// <summary>
    /// Instances waiting for reuse: Spawn pops from it and Unspawn pushes onto it.
    /// </summary>
    private Stack available;
    /// <summary>
    /// Every instance this pool has created, active or not; only Spawn adds to it and only Clear
    /// empties it.
    /// </summary>
    private ArrayList all;
    private ICallable initializationFunction;
    private bool setActiveRecursively;
    public int ID;
    
    public GameObjectPool(GameObject prefab, int initialCapacity, ICallable initializationFunction, bool setActiveRecursively, object id)
    {
        // The id arrives as object and is unboxed here, so it must be a boxed int or the cast
        // throws.
        ID = (int)id;
        this.prefab = prefab;
        
        // Stack and ArrayList constructors throw on a negative capacity, so any value of zero or
        // less falls back to the default sizes.
        if (initialCapacity > 0) 
        {
            available = new Stack(initialCapacity);
            all = new ArrayList(initialCapacity);
        } else 
        {
            available = new Stack();
            all = new ArrayList();
        }
        
        this.initializationFunction = initializationFunction;
        
        this.setActiveRecursively = setActiveRecursively;
    }
    
    virtual public GameObject Spawn(Vector3 position, Quaternion rotation) 
    {
        GameObject obj = null;
        
        if (available.Count == 0)
        {
            // Spawn a new instance of the prefab
            obj = (GameObject)MonoBehaviour.Instantiate(prefab, position, rotation) as GameObject;
            
            // attaches pool ID
            IDTag IdTag = obj.AddComponent(typeof(IDTag)) as IDTag;
            // The manager's Unspawn uses this tag to find the owning pool.
            IdTag.ID = ID;
            
            // Callback for custom object initialization
            if (initializationFunction != null) initializationFunction.Call(new object[] { obj });
            
            all.Add(obj);
        } else 
        {
             // Take an instance from the available pool
            obj = available.Pop() as GameObject;
            Transform t = obj.transform;
            t.position = position;
            t.rotation = rotation;
            SetActive(obj, true);
        }
        
        return obj;
    }
    
    virtual public bool Unspawn(GameObject obj) 
    {        
        // Unspawning an instance that is already available returns false and leaves the stack
        // unchanged; Contains scans the whole stack.
        if (!available.Contains(obj)) 
        {
            available.Push(obj);
            SetActive(obj, false);
            
            return true;
        } else 
        {
            return false;
        }
    }
    
    virtual public void PrePopulate(int count) 
    {
        // Reused instances count toward the loop, so the total grows only by the shortfall: with 2
        // available and count 5, 2 are popped and 3 are created, then all 5 are pushed back,
        // leaving 5 available.
        GameObject[] spawned = new GameObject[count];
        
        // Spawn a bunch of instances
        for (int i = 0; i < count; i++) 
        {
            spawned[i] = Spawn(Vector3.zero, Quaternion.identity);
        }
        
        // Unspawn them all
        for (int i = 0; i < count; i++) 
        {
            Unspawn(spawned[i]);
        }
    }
    
    virtual public void UnspawnAll() 
    {
        for (int i = 0; i < all.Count; i++) 
        {
            GameObject obj = (GameObject)all[i];
            
            // Destroyed instances compare equal to null and are skipped, as are inactive ones that
            // are already available.
            if (obj != null && obj.active) Unspawn(obj);
        }
    }
    
    virtual public void Clear() 
    {
        UnspawnAll();
        // The instances are only forgotten, not destroyed, and they stay in the scene deactivated.
        available.Clear();
        all.Clear();
    }
    
    virtual public int GetTotalCount() 
    {
        return all.Count;
    }
    
    virtual public int GetActiveCount() 
    {
        // Example: 10 tracked and 4 available reports 6 active.
        return all.Count - available.Count;
    }
    
    virtual public int GetAvailableCount() 
    {
        return available.Count;
    }
    
    virtual public GameObject GetPrefab() 
    {
        
        return prefab;
    }
    
    virtual public void ForEach(ICallable func, bool activeOnly) 
    {
        for (int i = 0; i < all.Count; i++) 
        {
            GameObject obj = (GameObject)all[i];
            
            // With activeOnly false, func is called for every tracked instance, including
            // deactivated ones.
            if (!activeOnly || obj.active) func.Call(new object[] { obj });
        }
    }
    
    private void SetActive(GameObject obj, bool val) 
    {
        // The manager sets this flag when the prefab has child transforms.
        if (setActiveRecursively) obj.SetActiveRecursively(val);
        else obj.active = val;
    }
}
