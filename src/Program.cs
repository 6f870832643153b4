using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Makes the root "Canvas", opens the level list on it and runs the host on standard input.
    /// </summary>
    public static void Main()
    {
        GameObject canvas = new GameObject("Canvas");
        PanelManager.Create<EditMapLis>("UI/Prefab/Edit/EditMapLis", canvas, null);
        Host.Run(Console.In);
    }
}
