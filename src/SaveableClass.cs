/*
 * Base for plain data objects saved locally under a key that defaults to the runtime type name;
 * MarkAsChanged flags the shared data model and saves at once.
 */
using UnityEngine;
using ObreDor;

public abstract class SaveableClass : SerializableClass, ISaveable {

    public virtual string keyToSave
    {
        get { return GetType().ToString(); }
    }

    public string SaveLocal()
    {
        return this.SaveLocal(keyToSave);
    }

    public void LoadFromLocal()
    {
        this.LoadFromLocal(keyToSave);
    }

    public void MarkAsChanged()
    {
        DataModel.dataModelChanged = true;
        SaveLocal();
    }
}
