/*
 * Resizes the sprite to its new atlas's pixel size when it is enabled or receives the
 * AssetManagerAssetsSwapped broadcast. It then optionally rewrites a UIStretch so the sprite keeps
 * its aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class CorrectSizeOnAssetSwap : MonoBehaviour 
{
    [SerializeField] private bool m_updateStretch = true;
    
    private UIStretch m_stretch;
    private UISprite m_sprite;
    
    private void Awake()
    {
        m_stretch = GetComponent<UIStretch>();
        m_sprite = GetComponent<UISprite>();
    }
    
    private void OnEnable()
    {
        CorrectSize();
    }
    
    private void AssetManagerAssetsSwapped()
    {
        CorrectSize();
    }
    
    private void CorrectSize()
    {
        MakePixelPerfect();
        CorrectStretch();
    }
    
    private void MakePixelPerfect()
    {
        m_sprite.MakePixelPerfect();
    }
    
    private void CorrectStretch()
    {
        if (m_stretch != null && m_updateStretch)
        {
            // rs holds the width-to-height ratio left by MakePixelPerfect. When the screen is
            // relatively wider, both parts grow until rs.x times screen height equals screen
            // width. For example, scale 200×100 on a 2048×768 screen gives rs (2, 1); 2048 / 1536
            // ≈ 1.333 then gives rs (2.667, 1.333).
            Vector2 rs = new Vector2(transform.localScale.x / transform.localScale.y, 1.0f);
            float width = Screen.width / rs.x;
            float height = Screen.height;

            if (width > height)
            {
                float scale = Screen.width / (rs.x * Screen.height);
                rs.x *= scale;
                rs.y *= scale;
            }
            
            m_stretch.relativeSize = rs;
            m_stretch.style = UIStretch.Style.BasedOnHeight;
        }
    }
}
