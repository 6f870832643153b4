using UnityEngine;

/// <summary>
/// Base of the panels and pieces: Awake and Start hand on to SuperOnAwake and SuperOnStart.
/// </summary>
public class EffectWidget : MonoBehaviour
{
    void Awake()
    {
        SuperOnAwake();
    }

    void Start()
    {
        SuperOnStart();
    }

    protected virtual void SuperOnAwake() { }

    protected virtual void SuperOnStart() { }

    /// <summary>
    /// Destroys the widget's whole object.
    /// </summary>
    public void DirectDestroy()
    {
        Destroy(gameObject);
    }
}
