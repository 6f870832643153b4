using System.IO;

public static class ResourceManager
{
    /// <summary>
    /// The bytes of folder/name.png, or null when there is no such file.
    /// </summary>
    public static byte[] LoadImageByte(string folder, string name)
    {
        string file = Path.Combine(folder, name + ".png");
        return File.Exists(file) ? File.ReadAllBytes(file) : null;
    }

    /// <summary>
    /// Creates the folder and any missing parents.
    /// </summary>
    public static void CreateFile(string folder)
    {
        Directory.CreateDirectory(folder);
    }
}
