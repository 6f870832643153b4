using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new GameObject("Canvas");
        Host.Run(Console.In);
    }
}
