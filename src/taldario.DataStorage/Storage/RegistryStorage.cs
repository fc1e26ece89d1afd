/*
 * Maps Data sections onto registry sub-keys of one base key. Reading walks the key tree
 * depth-first and records each value under its path relative to the base. Writing creates one
 * sub-key per section and stores its values. With clearOnWrite set, keys and values absent from
 * the Data do not survive a write.
 */
using Microsoft.Win32;

namespace taldario.DataStorage.Storage
{
    /// <summary>
    /// Reads every value under a registry key and its sub-keys into Data, and writes them back.
    /// </summary>
    public class RegistryStorage
    {
        private readonly RegistryHive _hive;
        private readonly string _baseKey;
        private readonly bool _clearOnWrite;

        /// <param name="clearOnWrite">Delete the key before writing, so values missing from the Data are gone.</param>
        public RegistryStorage(RegistryHive hive, string baseKey, bool clearOnWrite)
        {
            _hive = hive;
            _baseKey = baseKey;
            _clearOnWrite = clearOnWrite;
        }

        public void ReadData(Data data)
        {
            using (var root = RegistryKey.OpenBaseKey(_hive, RegistryView.Default))
            using (var key = root.OpenSubKey(_baseKey))
            {
                // A missing base key leaves the Data unchanged instead of throwing.
                if (key != null)
                    ReadKey(key, "", data);
            }
        }

        public void WriteData(Data data)
        {
            using (var root = RegistryKey.OpenBaseKey(_hive, RegistryView.Default))
            {
                if (_clearOnWrite)
                    root.DeleteSubKeyTree(_baseKey, false);

                foreach (var section in data.Sections)
                {
                    // Section "" is the base key itself, and "A\\B" becomes base\\A\\B.
                    // CreateSubKey also opens a key that already exists.
                    using (var key = root.CreateSubKey(section == "" ? _baseKey : _baseKey + "\\" + section))
                    {
                        foreach (var value in data.GetValues(section))
                        {
                            // SetValue alone would store a long as text.
                            if (value.Value is long)
                                key.SetValue(value.Key, value.Value, RegistryValueKind.QWord);
                            else
                                key.SetValue(value.Key, value.Value);
                        }
                    }
                }
            }
        }

        private void ReadKey(RegistryKey key, string section, Data data)
        {
            foreach (var name in key.GetValueNames())
                data.SetValue(section, name, key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames));

            foreach (var subKeyName in key.GetSubKeyNames())
            {
                using (var subKey = key.OpenSubKey(subKeyName))
                {
                    if (subKey != null)
                        ReadKey(subKey, section == "" ? subKeyName : section + "\\" + subKeyName, data);
                }
            }
        }
    }
}
