/*
 * Keeps one id's numbers as strings in a dictionary, parses them back when read, and announces
 * each write or clear through DataChanged. Increase chains a read and a write, and
 * InjectSerialized stores raw text that the Remember methods later parse.
 */
using System;
using System.Collections.Generic;

public class GameObjectiveMemory
{
    readonly Dictionary<string, string> store = new Dictionary<string, string>();
    public GameObjectiveMemory(string id)
    {
        Id = id;
    }

    public Dictionary<string, string> Store
    {
        get { return store; }
    }

    public string Id
    {
        get; private set;
    }

    public event Action<GameObjectiveMemory> DataChanged;
    public void Clear()
    {
        store.Clear();
        if (DataChanged != null)
            DataChanged(this);
    }

    public void Delete(string key)
    {
        // Unlike the other writes, removal raises no DataChanged.
        store.Remove(saveKey(key));
    }

    public void Memorize(string key, long value)
    {
        memorize(key, value.ToString());
    }

    public void Memorize(string key, float value)
    {
        // The value is written in the current culture's format, which float.TryParse below also
        // reads.
        memorize(key, value.ToString());
    }

    void memorize(string key, string serializedValue)
    {
        var ourKey = saveKey(key);
        if (!store.ContainsKey(ourKey))
        {
            store.Add(ourKey, serializedValue);
        }
        else
        {
            store[ourKey] = serializedValue;
        }

        // Announce, if anyone cares
        if (DataChanged != null)
            DataChanged(this);
    }

    public void Increase(string key, long value)
    {
        // A missing key counts as 0, so a first Increase by 5 stores 5.
        Memorize(key,
            RememberLong(key) + value
        );
    }

    public void Increase(string key, float value)
    {
        Memorize(key,
            RememberFloat(key) + value
        );
    }

    public long RememberLong(string key, long defaultValue = 0)
    {
        var ourKey = saveKey(key);
        // The default applies only to absent keys, and a stored value that fails to parse yields
        // 0.
        if (!store.ContainsKey(ourKey))
            return defaultValue;

        long val;
        long.TryParse(store[ourKey], out val);
        return val;
    }

    public float RememberFloat(string key, float defaultValue = 0.0f)
    {
        var ourKey = saveKey(key);
        if (!store.ContainsKey(ourKey))
            return defaultValue;

        float val;
        float.TryParse(store[ourKey], out val);
        return val;
    }

    /// <summary>
    /// Every access goes through here, and keys are used unchanged.
    /// </summary>
    string saveKey(string key)
    {
        return key;
    }

    public void InjectSerialized(string key, string data)
    {
        memorize(key, data);
    }
}
