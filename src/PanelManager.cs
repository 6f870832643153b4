using UnityEngine;

public static class PanelManager
{
    /// <summary>
    /// Instantiates the prefab at path under parent, gets or adds T and calls init after Awake and
    /// before Start.
    /// </summary>
    public static T Create<T>(string path, GameObject parent, ED_1Param<T> init) where T : Component
    {
        GameObject obj = Common.InstantiateDump(path, parent);
        T panel = obj.GetComponent<T>();
        if (panel == null)
        {
            panel = obj.AddComponent<T>();
        }
        if (init != null)
        {
            init(panel);
        }
        return panel;
    }
}
