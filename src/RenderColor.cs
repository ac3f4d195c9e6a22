/*
 * Exposes one color property that reads and writes this object's renderer color.
 */
using UnityEngine;

public class RenderColor : MonoBehaviour {
    public bool useSharedMaterial = true;
    public Color color
    {
        get
        {
            if (useSharedMaterial)
            {
                return _renderer.sharedMaterial.color;
            }
            else
            {
                return _renderer.material.color;
            }
        }
        set
        {
            if (_renderer == null) return;

            // The shared material changes the color for every renderer using it; otherwise
            // .material gives this renderer its own copy.
            if (useSharedMaterial && _renderer.sharedMaterial != null)
                _renderer.sharedMaterial.color = value;
            else
                _renderer.material.color = value;
        }
    }

    // Cache the renderer
    private Renderer _renderer;
    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }
}
