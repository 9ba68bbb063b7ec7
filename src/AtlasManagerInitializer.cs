/*
 * Registers inspector-configured atlas entries with AssetManager when this component wakes. Each
 * AtlasData redirects one NGUI reference atlas to a resolution-specific atlas prefab. AssetManager
 * later calls one SetTo* method per swap, which loads the named prefab from Resources and sets it
 * as the base atlas's replacement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AtlasManagerInitializer : MonoBehaviour 
{
    /// <summary>
    /// Serializable so the list shows in the inspector. The four strings are Resources paths to
    /// prefabs carrying a UIAtlas.
    /// </summary>
    [Serializable]
    public class AtlasData : AssetData
    {
        [SerializeField]
        private UIAtlas m_base;
        public UIAtlas Base { get { return m_base; } set { m_base = value; } }
        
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
        /// The path must load a GameObject with a UIAtlas, or GetComponent fails on null. Nothing
        /// changes when that atlas is already the replacement. Otherwise the old texture is
        /// unloaded only after the base points at the new atlas.
        /// </summary>
        private void Replace(string atlasName)
        {
            UIAtlas oldReplacement = m_base.replacement;
            GameObject go = Resources.Load(atlasName, typeof(GameObject)) as GameObject;
            UIAtlas replacement = go.GetComponent<UIAtlas>();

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
    public List<AtlasData> m_atlasData = null;

    /// <summary>
    /// Reading Instance creates the manager if needed. Each AddAssetData marks it dirty, so the
    /// swap waits for the manager's Start or next Update.
    /// </summary>
    private void Awake()
    {
        AssetManager assetManager = LazySingletonBehaviour<AssetManager>.Instance;
        foreach (AtlasData data in m_atlasData)
        {
            assetManager.AddAssetData(data);
        }
    }
}
