/*
 * StoreSettings reads each registry tree into its in-memory Data object, and RestoreSettings
 * writes those same objects back. Both must be called in that order on the same instance. Each
 * walks both entries of _settings, and each tree is handled on its own: an error in reading or
 * writing one is swallowed and the other is still processed.
 */
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Keeps an in-memory copy of the taldario registry settings for the current user and the
    /// default user profile while the install runs.
    /// </summary>
    public class SettingsBackup : ISettingsBackup
    {
        public void StoreSettings()
        {
            foreach (var (data, registryHive, key) in _settings)
                StoreData(data, registryHive, key);
        }

        public void RestoreSettings()
        {
            foreach (var (data, registryHive, key) in _settings)
                RestoreData(data, registryHive, key);
        }

        private void StoreData(Data data, RegistryHive registryHive, string key)
        {
            try
            {
                var storage = new RegistryStorage(registryHive, key, false);
                storage.ReadData(data);
            }
            catch
            {
            }
        }

        private void RestoreData(Data data, RegistryHive registryHive, string key)
        {
            try
            {
                var storage = new RegistryStorage(registryHive, key, false);
                // Writes whatever StoreData read. If StoreSettings never ran, the Data objects
                // still hold only what CreateDataStorage gave them.
                storage.WriteData(data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Holds one Data object per tree: the current user's taldario key, and the same path under
        /// the default profile in HKEY_USERS.
        /// </summary>
        private List<Tuple<Data, RegistryHive, string>> _settings = new List<Tuple<Data, RegistryHive, string>>
        {
            Tuple.Create(Data.CreateDataStorage(), RegistryHive.CurrentUser, @"SOFTWARE\taldario"),
            Tuple.Create(Data.CreateDataStorage(), RegistryHive.Users, @".DEFAULT\Software\taldario")
        };
    }
}
