/*
 * This singleton limits how long objective memory slots live. `EnforceScope` routes each slot by
 * its scope type. Games and Days slots are kept as handles whose `duration` is counted down when
 * the Game scene loads or when a wave starts. Seconds slots get a coroutine timer. Always slots
 * are loaded from the crypted save file, and each data change writes the memory's store back to
 * it. When a countdown reaches zero, the slot is deleted and the optional `onReset` callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BitStrap;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjectiveScopeEnforcer : GameObjectSingleton<GameObjectiveScopeEnforcer>
{
    /// <summary>
    /// `remainingScope.duration` is decremented in place by `checkHandles`. `onReset` is left unset
    /// for Always handles.
    /// </summary>
    public class MemoryLifetimeHandle
    {
        public string key;
        public GameObjectiveMemory memory;
        public GameObjectiveScope remainingScope;
        public Action onReset;
    }

    /// <summary>
    /// Always handles are never removed. The list only prevents registering, loading and
    /// subscribing the same memory and key twice.
    /// </summary>
    private readonly List<MemoryLifetimeHandle> alwaysHandles = new List<MemoryLifetimeHandle>();
    private readonly List<MemoryLifetimeHandle> daysLifetimeHandles = new List<MemoryLifetimeHandle>();
    private readonly List<MemoryLifetimeHandle> gameLifetimeHandles = new List<MemoryLifetimeHandle>();
    private RAGameManager currentGameManager;

    private void Awake()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only a scene named "Game" counts as a new game. Other scene loads do not advance Games
        // scopes.
        if (scene.name == "Game")
        {
            NewGameStarted();
        }
    }

    private void NewGameStarted()
    {
        // Each Game scene load counts one game. A slot registered with a duration of 2 is reset on
        // the second Game load after registration.
        checkHandles(gameLifetimeHandles);

        // The handler is moved from the previous manager to the new one, so waves of an old game
        // do not count days as well.
        if (currentGameManager != null)
        {
            currentGameManager.WaveStarted -= OnWaveStarted;
        }

        currentGameManager = RAGameManager.FindInstance();
        if (currentGameManager != null)
        {
            currentGameManager.WaveStarted += OnWaveStarted;
        }
    }

    private void OnWaveStarted(int wave)
    {
        // Each wave start counts as one day.
        checkHandles(daysLifetimeHandles);
    }

    private static void checkHandles(List<MemoryLifetimeHandle> handlesToCheck)
    {
        foreach (var memoryLifetimeHandle in handlesToCheck)
        {
            // For example, a duration of 1 becomes 0 here, so the slot is reset in this same pass.
            memoryLifetimeHandle.remainingScope.duration--;

            if (memoryLifetimeHandle.remainingScope.duration <= 0)
            {
                resetMemorySlot(memoryLifetimeHandle.memory, memoryLifetimeHandle.key, memoryLifetimeHandle.onReset);
            }
        }

        // Expired handles are removed after the loop because removing from a `List` while
        // iterating it with `foreach` throws `InvalidOperationException`.
        handlesToCheck.RemoveAll(h => h.remainingScope.duration <= 0);
    }

    /// <summary>
    /// Games, Days and Always ignore a memory and key pair that is already registered. Seconds
    /// starts a new timer on every call. A scope type without a case does nothing.
    /// </summary>
    public void EnforceScope(string key, GameObjectiveMemory mem, GameObjectiveScope spanDefinition,
        Action onReset = null)
    {
        switch (spanDefinition.scopeType)
        {
            case ScopeType.Games:
                handleGames(mem, key, spanDefinition, onReset);
                break;
            case ScopeType.Days:
                handleDays(mem, key, spanDefinition, onReset);
                break;
            case ScopeType.Seconds:
                handleSeconds(mem, key, spanDefinition, onReset);
                break;
            case ScopeType.Always:
                handleAlways(mem, key);
                break;
        }
    }

    private void handleAlways(GameObjectiveMemory mem, string key)
    {
        if (alwaysHandles.Any(h => h.memory == mem && h.key == key))
        {
            return;
        }

        alwaysHandles.Add(new MemoryLifetimeHandle()
        {
            key = key,
            memory = mem
        });

        // The saved value is injected before `DataChanged` is subscribed.
        loadMemory(mem, key);

        mem.DataChanged += MemOnDataChanged;
    }

    private void loadMemory(GameObjectiveMemory mem, string key)
    {
        var savedString = ZENRIVAN.SaveX.SaveFactory.CryptedSaveFile.GetString(memKey(mem, key), string.Empty);
        mem.InjectSerialized(key, savedString);
    }

    private static string memKey(GameObjectiveMemory mem, string key)
    {
        // For example, a memory id of m1 and a key of kills gives "m1_kills".
        return mem.Id + "_" + key;
    }

    private void MemOnDataChanged(GameObjectiveMemory gameObjectiveMemory)
    {
        // Every entry in the store is written back, not just the one that changed.
        foreach (var keyValuePair in gameObjectiveMemory.Store)
        {
            ZENRIVAN.SaveX.SaveFactory.CryptedSaveFile.SetString(memKey(gameObjectiveMemory, keyValuePair.Key),
                keyValuePair.Value);
        }
        // Written to disk at once, as the other users of the crypted file do.
        ZENRIVAN.SaveX.SaveFactory.CryptedSaveFile.Save();
    }

    private void handleGames(GameObjectiveMemory mem, string key, GameObjectiveScope spanDefinition,
        Action onReset = null)
    {
        // A Games duration of zero or less is never registered, so the slot is never reset by this
        // enforcer.
        if (spanDefinition.duration <= 0)
        {
            return;
        }

        if (gameLifetimeHandles.Any(h => h.memory == mem && h.key == key))
        {
            return;
        }

        gameLifetimeHandles.Add(new MemoryLifetimeHandle()
        {
            key = key,
            memory = mem,
            onReset = onReset,
            remainingScope = spanDefinition
        });
    }

    private void handleDays(GameObjectiveMemory mem, string key, GameObjectiveScope spanDefinition,
        Action onReset = null)
    {
        // Unlike Games, a Days duration of 0 is accepted. The next wave start decrements it to -1
        // and resets the slot.
        if (spanDefinition.duration < 0)
        {
            return;
        }

        if (daysLifetimeHandles.Any(h => h.memory == mem && h.key == key))
        {
            return;
        }

        daysLifetimeHandles.Add(new MemoryLifetimeHandle()
        {
            key = key,
            memory = mem,
            onReset = onReset,
            remainingScope = spanDefinition
        });
    }

    private void handleSeconds(GameObjectiveMemory mem, string key, GameObjectiveScope spanDefinition,
        Action onReset = null)
    {
        // Each timer runs on this component. Unity stops coroutines when their GameObject is
        // destroyed or deactivated, and then the reset never happens.
        StartCoroutine(resetMemAfterSeconds(mem, key, spanDefinition.duration, onReset));
    }

    private IEnumerator resetMemAfterSeconds(GameObjectiveMemory mem, string key, float seconds,
        Action onReset = null)
    {
        // `WaitForSeconds` uses scaled time, so a paused or slowed time scale delays the reset.
        yield return new WaitForSeconds(seconds);
        resetMemorySlot(mem, key, onReset);
    }

    private static void resetMemorySlot(GameObjectiveMemory mem, string key, Action onReset)
    {
        // The slot is deleted before the callback runs.
        mem.Delete(key);
        if (onReset != null)
        {
            onReset();
        }
    }
}
