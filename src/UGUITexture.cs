using UnityEngine;

public static class UGUITexture
{
    /// <summary>
    /// A line texture from Resources/UI/Texture/Line.
    /// </summary>
    public static Texture2D GetLineTexture(string name)
    {
        return Resources.Load<Texture2D>("UI/Texture/Line/" + name);
    }

    /// <summary>
    /// A texture from Resources/UI/Texture.
    /// </summary>
    public static Texture2D Getexture(string name)
    {
        return Resources.Load<Texture2D>("UI/Texture/" + name);
    }
}

public static class UGUIAtlas
{
    public enum AtlasType
    {
        Game,
    }

    /// <summary>
    /// A sprite from Resources/UI/Atlas/&lt;type&gt;.
    /// </summary>
    public static Sprite GetSprite(AtlasType type, string name)
    {
        return Resources.Load<Sprite>("UI/Atlas/" + type + "/" + name);
    }
}
