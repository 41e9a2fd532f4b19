/*
 * Copies the sprite's texture rect into this renderer's own material and keeps its color in step
 * with the shared material each frame; it disables itself when _Rect is absent.
 */
using UnityEngine;

public class PlatformShader : MonoBehaviour
{
    SpriteRenderer sr;
    Material sharedMaterial;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        if (sr.sharedMaterial.HasProperty("_Rect"))
        {
            sharedMaterial = sr.sharedMaterial;
            // Reading sr.material gives this renderer its own material instance, while
            // sharedMaterial keeps the original whose color Update copies.
            sr.material.SetVector("_Rect", new Vector4(sr.sprite.textureRect.x, sr.sprite.textureRect.y, sr.sprite.textureRect.width, sr.sprite.textureRect.height));
        }
        else
        {
            this.enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        sr.material.color = sharedMaterial.color;
    }
}
