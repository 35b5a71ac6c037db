/*
 * Creates a fixed number of inactive particle-system instances for each configured prefab at Start
 * and hands them out by pool index, reusing any inactive one. Callers return them with Despawn,
 * and a single global instance is exposed while the component lives.
 */
using UnityEngine;
using System.Collections.Generic;

public class LBVfxSpawnPool : MonoBehaviour
{
    public static LBVfxSpawnPool instance;
    public Item[] items;
    private List<ParticleSystem>[] pools;

    private void Start()
    {
        instance = this;
        int count = 0;
        foreach (var item in items)
        {
            count += item.maxCount;
        }

        pools = new List<ParticleSystem>[items.Length];
        for (var i = 0; i < pools.Length; i++)
        {
            pools[i] = new List<ParticleSystem>(items[i].maxCount);
        }

        FillPool();
    }

    protected virtual void OnDestroy()
    {
        instance = null;
    }

    private void FillPool()
    {
        for (var i = 0; i < pools.Length; i++)
        {
            var item = items[i];
            for (var t = 0; t < item.maxCount; t++)
            {
                // Every instance is created up front, parented to the pool and deactivated, so
                // each pool holds exactly maxCount objects.
                ParticleSystem ps = Instantiate(item.prefab, Vector3.zero, Quaternion.identity) as ParticleSystem;
                ps.transform.parent = transform;
                ps.gameObject.SetActive(false);
                pools[i].Add(ps);
            }
        }
    }

    /// <summary>
    /// Spawn requires Start to have run, and poolIndex is an index into items. It returns null when
    /// all of that pool's instances are active.
    /// </summary>
    public ParticleSystem Spawn(int poolIndex, Vector3 position, Quaternion rotation)
    {
        foreach (var par in pools[poolIndex])
        {
            if (par.gameObject.activeSelf == false)
            {
                par.transform.position = position;
                par.transform.rotation = rotation;
                
                par.gameObject.SetActive(true);
                // Calling Stop and then Play restarts the effect from its beginning.
                par.Stop();
                par.Play();

                return par;
            }
        }

        return null;
    }

    public void Despawn(ParticleSystem item)
    {
        item.transform.parent = transform;
        item.gameObject.SetActive(false);
    }

    [System.Serializable]
    public class Item
    {
        public ParticleSystem prefab;
        public int maxCount;
    }
}
