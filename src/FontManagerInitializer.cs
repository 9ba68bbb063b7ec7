/*
 * Hands every inspector-listed FontData to AssetManager on Awake. AssetManager later calls one
 * SetTo* method per swap, which points a base NGUI font at a resolution-specific font prefab
 * loaded from Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FontManagerInitializer : MonoBehaviour 
{
    /// <summary>
    /// Each string is a Resources path to a prefab holding a UIFont. A path that loads nothing
    /// makes Replace fail when that size is chosen.
    /// </summary>
    [Serializable]
    public class FontData : AssetData
    {
        [SerializeField]
        private UIFont m_base;
        public UIFont Base { get { return m_base; } set { m_base = value; } }
        
        [SerializeField]
        private string m_iPhone;
        public string iPhone { get { return m_iPhone; } set { m_iPhone = value; } }
        
        [SerializeField]
        private string m_iPhoneRetina;
        public string iPhoneRetina { get { return m_iPhoneRetina; } set { m_iPhoneRetina = value; } }
        
        [SerializeField]
        private string m_iPad;
        public string iPad { get { return m_iPad; } set { m_iPad = value; } }
        
        [SerializeField]
        private string m_iPadRetina;
        public string iPadRetina { get { return m_iPadRetina; } set { m_iPadRetina = value; } }
        
        public override void SetToIPhone()
        {
            Replace(iPhone);
        }
        
        public override void SetToIPhoneRetina()
        {
            Replace(iPhoneRetina);
        }
        
        public override void SetToIPad()
        {
            Replace(iPad);
        }
        
        public override void SetToIPadRetina()
        {
            Replace(iPadRetina);
        }
        
        /// <summary>
        /// Reassigns the replacement only when the loaded font differs. It then unloads the
        /// previous replacement's texture, after the base no longer points at that font.
        /// </summary>
        private void Replace(string fontName)
        {
            UIFont oldReplacement = m_base.replacement;
            GameObject go = Resources.Load(fontName, typeof(GameObject)) as GameObject;
            UIFont replacement = go.GetComponent<UIFont>();

            if (oldReplacement != replacement)
            {
                m_base.replacement = replacement;
                
                if (oldReplacement != null)
                {
                    Resources.UnloadAsset(oldReplacement.texture);
                }
            }
        }
    }
    
    [SerializeField]
    public List<FontData> m_fontData = null;

    /// <summary>
    /// m_fontData must be set in the inspector, because foreach over a null list throws.
    /// </summary>
    private void Awake()
    {
        AssetManager assetManager = LazySingletonBehaviour<AssetManager>.Instance;
        foreach (FontData font in m_fontData)
        {
            assetManager.AddAssetData(font);
        }
    }
}
