using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Common
{
    private static AudioSource sAudioSource;

    /// <summary>
    /// The text of key in the current language, or the key itself when it has none.
    /// </summary>
    public static string GetString(string key)
    {
        StringsTemplate temp = StringsTemplate.Tem(key);
        return temp == null ? key : temp.text;
    }

    /// <summary>
    /// The Text named childName below root shows the key's text formatted with args.
    /// </summary>
    public static void SetString(GameObject root, string childName, string key, params object[] args)
    {
        Text text = WJUtils.FindComponent<Text>(root, childName);
        text.text = args.Length > 0 ? string.Format(GetString(key), args) : GetString(key);
    }

    /// <summary>
    /// Instantiates the prefab at path under parent; throws when there is no such prefab.
    /// </summary>
    public static GameObject InstantiateDump(string path, GameObject parent)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            throw new FileNotFoundException("No prefab " + path);
        }
        return Object.Instantiate(prefab, parent == null ? null : parent.transform);
    }

    /// <summary>
    /// Plays a sound named "SFX:name" from Resources/Audio/name.
    /// </summary>
    public static void PlaySoundEffect(string sound)
    {
        if (sAudioSource == null)
        {
            sAudioSource = new GameObject("Audio").AddComponent<AudioSource>();
        }
        string[] parts = sound.Split(':');
        sAudioSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + parts[parts.Length - 1]));
    }
}
