/*
 * Keeps the unlock records of all device parts in one static list, loaded once when the class is
 * first used. Loading prefers the cache-folder save, then the bundled Game/DeviceSaves resource,
 * then an empty list. GetPartData hands out shared records that parts change in place, and Save
 * writes the whole list back.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.Device
{
    public class SerializatorDeviceParts
    {
        private const string DeviceSavesFileName = "DeviceSaves.txt";

        private static List<DevicePartData> _partsData = Load();

        private static string _serializationPath { get { return string.Format("{0}/{1}", FileManager.CacheFolderPath, DeviceSavesFileName); } }

        private static List<DevicePartData> Load()
        {
            if (File.Exists(_serializationPath))
            {
                StreamReader streamReader = new StreamReader(_serializationPath);
                string jsonString = streamReader.ReadToEnd();
                streamReader.Close();
                return JsonConvert.DeserializeObject<List<DevicePartData>>(jsonString);
            }
            var defaultSaves = Resources.Load("Game/DeviceSaves") as TextAsset;
            if (defaultSaves != null)
            {
                return JsonConvert.DeserializeObject<List<DevicePartData>>(defaultSaves.text);
            }
            else
            {
                return new List<DevicePartData>();
            }
        }

        public static DevicePartData GetPartData(int partId)
        {
            // An id missing from the save gets a new locked record, which stays in memory until
            // the next Save.
            var data = _partsData.FirstOrDefault(a => a.PartId == partId);
            if (data == null)
            {
                data = new DevicePartData(partId);
                _partsData.Add(data);
            }
            return data;
        }

        public static void Save()
        {
            var streamWriter = new StreamWriter(_serializationPath);
            streamWriter.Write(JsonConvert.SerializeObject(_partsData, Formatting.Indented));
            streamWriter.Close();
        }

        public static void KillSave()
        {
            // Only the file is removed; the list in memory keeps its values, and a later Save
            // writes them back.
            if (File.Exists(_serializationPath))
            {
                File.Delete(_serializationPath);
            }
        }
    }
}
