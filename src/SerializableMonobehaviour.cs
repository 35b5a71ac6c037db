/*
 * Component counterpart of SerializableClass: Save and Load delegate to the same dictionary
 * helpers and may be overridden.
 */
using System.Collections.Generic;
using ObreDor;
using UnityEngine;

public class SerializableMonobehaviour : MonoBehaviour, ISerializable
{
    public virtual Dictionary<string, object> Save()
    {
        return this.SimpleSerialize(0);
    }

    public virtual void Load(Dictionary<string, object> data)
    {
        this.LoadFromDictionary(data);
    }
}
