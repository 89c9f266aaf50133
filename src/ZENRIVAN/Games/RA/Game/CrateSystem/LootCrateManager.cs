using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZENRIVAN.SaveX;

namespace ZENRIVAN.Games.RA.Game.CrateSystem
{
    /// <summary>
    /// The player's crates, kept in the save file as "typeName|unlockStartTicks" entries joined by
    /// ';'. crateTypes lists every crate type a saved crate may name.
    /// </summary>
    public class LootCrateManager : MonoBehaviour
    {
        private const string saveKey = "loot_crates";

        [SerializeField]
        private LootCrateType[] crateTypes;

        private List<LootCrateInstance> lootCrates;

        public event Action<LootCrateInstance> CrateAdded;

        public static LootCrateManager FindInstance()
        {
            return FindObjectOfType<LootCrateManager>();
        }

        public List<LootCrateInstance> LootCrates
        {
            get
            {
                Load();
                return lootCrates;
            }
        }

        /// <summary>
        /// Reads the crates from the save file on the first call; later calls keep the loaded ones.
        /// </summary>
        public void Load()
        {
            if (lootCrates != null) return;
            lootCrates = new List<LootCrateInstance>();
            foreach (string entry in SaveFactory.SaveFile.GetString(saveKey, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split('|');
                LootCrateType crateType = crateTypes.FirstOrDefault(t => t.name == fields[0]);
                if (crateType != null)
                {
                    lootCrates.Add(new LootCrateInstance(crateType, long.Parse(fields[1]), save));
                }
            }
        }

        /// <summary>
        /// Adds a new locked crate of the type.
        /// </summary>
        public void AddCrate(LootCrateType crateType)
        {
            var crate = new LootCrateInstance(crateType, 0L, save);
            LootCrates.Add(crate);
            save();
            if (CrateAdded != null)
            {
                CrateAdded(crate);
            }
        }

        public void RemoveCrate(LootCrateInstance crate)
        {
            LootCrates.Remove(crate);
            save();
        }

        /// <summary>
        /// Written to disk at once, since unlock times are real time.
        /// </summary>
        private void save()
        {
            SaveFactory.SaveFile.SetString(saveKey, string.Join(";", lootCrates.Select(c => c.CrateType.name + "|" + c.UnlockStartTicks)));
            SaveFactory.SaveFile.Save();
        }
    }
}
