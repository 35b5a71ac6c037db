/*
 * Extends dictionary serialization with a storage key, local save and load, and change marking.
 */
using ObreDor;

public interface ISaveable : ISerializable
{
    string keyToSave { get; }

    string SaveLocal();

    void LoadFromLocal();

    void MarkAsChanged();
}
