using UnityEngine;

public static class WJUtils
{
    /// <summary>
    /// The component T of the object named name at root or anywhere below it, hidden ones too;
    /// null when there is none.
    /// </summary>
    public static T FindComponent<T>(GameObject root, string name) where T : class
    {
        if (root.name == name && root.GetComponent<T>() != null)
        {
            return root.GetComponent<T>();
        }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            T found = FindComponent<T>(root.transform.GetChild(i).gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Signed degrees turning from one direction to the other, positive counter-clockwise, in
    /// (-180, 180].
    /// </summary>
    public static float CalcIncludedAngle(Vector2 from, Vector2 to)
    {
        return Mathf.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * Mathf.Rad2Deg;
    }
}
