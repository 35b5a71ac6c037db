/*
 * Routes ISerializable save and load for plain objects to the ObreDor dictionary helpers,
 * overridable per subclass.
 */
using System.Collections.Generic;
using ObreDor;
using UnityEngine;

public class SerializableClass : ISerializable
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
