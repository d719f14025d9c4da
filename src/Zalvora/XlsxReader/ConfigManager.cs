/*
 * Loads the exported tables the game reads (TDLanguage, TDRole, TDScene) from the TextAssets
 * Resources/Config/<class name> through their generated Deserialize methods, and hands each loaded
 * table out by its type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Zalvora.Common;

namespace Zalvora.XlsxReader
{
    public class ConfigManager : TSingleton<ConfigManager>
    {
        private Dictionary<Type, object> m_Configs = new Dictionary<Type, object>();

        public void Load()
        {
            Load<TDLanguage>(TDLanguage.Deserialize);
            Load<TDRole>(TDRole.Deserialize);
            Load<TDScene>(TDScene.Deserialize);
        }

        private void Load<T>(tabtoy.DeserializeHandler<T> handler) where T : new()
        {
            TextAsset asset = Resources.Load<TextAsset>("Config/" + typeof(T).Name);
            T config = new T();
            handler(config, new tabtoy.DataReader(new MemoryStream(asset.bytes)));
            m_Configs[typeof(T)] = config;
        }

        public T GetConfig<T>() where T : class
        {
            object config;
            m_Configs.TryGetValue(typeof(T), out config);
            return config as T;
        }
    }
}
