// Stand-in for the maker's settings reader (TORVILOR): the settings asset, loaded once from
// Resources/SettingAsset.json.
using UnityEngine;

namespace TORVILOR
{
    public class SettingAsset : ScriptableObject
    {
        public SystemLanguage Language = SystemLanguage.English;
    }

    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset> { }

    public abstract class IScriptableObjectReader<TReader, TAsset> where TAsset : ScriptableObject, new()
    {
        static TAsset asset;
        /// <summary>The asset named after its type, loaded on first use; defaults when the file is missing.</summary>
        public static TAsset ScriptableObject => asset ?? (asset = Resources.Load<TAsset>(typeof(TAsset).Name) ?? new TAsset());
    }
}
