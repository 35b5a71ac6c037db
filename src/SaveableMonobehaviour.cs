/*
 * Gives components the same local save scheme as SaveableClass, keyed by runtime type name by
 * default, with every member virtual so subclasses can change saving.
 */
using UnityEngine;
using ObreDor;

public abstract class SaveableMonobehaviour : SerializableMonobehaviour, ISaveable {

    public virtual string keyToSave
    {
        get { return GetType().ToString(); }
    }

    public virtual string SaveLocal()
    {
        return this.SaveLocal(keyToSave);
    }

    public virtual void LoadFromLocal()
    {
        this.LoadFromLocal(keyToSave);
    }

    public virtual void MarkAsChanged()
    {
        DataModel.dataModelChanged = true;
        SaveLocal();
    }
}
