using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls its RawImage's texture sideways, HorizontalSpeed texture widths a second.
/// </summary>
public class RawImageMove : MonoBehaviour
{
    public float HorizontalSpeed;

    private RawImage sRawImage;

    void Awake()
    {
        sRawImage = GetComponent<RawImage>();
    }

    void Update()
    {
        Rect uv = sRawImage.uvRect;
        uv.x += HorizontalSpeed * Time.deltaTime;
        sRawImage.uvRect = uv;
    }
}
