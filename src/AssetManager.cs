/*
 * Picks one of four asset sizes from the screen height and applies it to every registered
 * AssetData, then frees unused resources and broadcasts kAssetsSwappedMessage. Initializer
 * components register entries through AddAssetData. AddAssetData and the flag property setters
 * only set a dirty flag. The swap itself runs in Start, and again in any Update that finds the
 * flag set. Each swap calls the matching SetTo* method on every entry in list order before a
 * single broadcast, so listeners see all assets already replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AssetData
{
    public abstract void SetToIPhone();
    public abstract void SetToIPhoneRetina();
    public abstract void SetToIPad();
    public abstract void SetToIPadRetina();
}

public class AssetManager : LazySingletonBehaviour<AssetManager>
{
    /// <summary>
    /// This name matches the AssetManagerAssetsSwapped method that CorrectSizeOnAssetSwap uses to
    /// resize sprites after a swap.
    /// </summary>
    public const string kAssetsSwappedMessage = "AssetManagerAssetsSwapped";

    /// <summary>
    /// There is one bit per device, starting at bit 1, so EnumToFlags can shift by an
    /// iPhoneGeneration value: iPhone is 1 there and 1 &lt;&lt; 1 here. The four groups below split
    /// the 19 named bits among the four asset sizes, and each bit belongs to exactly one group.
    /// </summary>
    [Flags]
    public enum iPhoneGenerationFlags
    {
        iPhone = 1 << 1,
        iPhone3G = 1 << 2,
        iPhone3GS = 1 << 3,
        iPodTouch1Gen = 1 << 4,
        iPodTouch2Gen = 1 << 5,
        iPodTouch3Gen = 1 << 6,
        iPad1Gen = 1 << 7,
        iPhone4 = 1 << 8,
        iPodTouch4Gen = 1 << 9,
        iPad2Gen = 1 << 10,
        iPhone4S = 1 << 11,
        iPad3Gen = 1 << 12,
        iPhone5 = 1 << 13,
        iPodTouch5Gen = 1 << 14,
        iPadMini1Gen = 1 << 15,
        iPad4Gen = 1 << 16,
        iPhoneUnknown = 1 << 17,
        iPadUnknown = 1 << 18,
        iPodTouchUnknown = 1 << 19,

        StandardIPhones = iPhone | iPhone3G | iPhone3GS |
                          iPodTouch1Gen | iPodTouch2Gen | iPodTouch3Gen |
                          iPodTouch4Gen,

        RetinaIPhones = iPhone4 | iPhone4S | iPhone5 |
                        iPodTouch5Gen |
                        iPhoneUnknown | iPodTouchUnknown,
        
        StandardIPads = iPad1Gen | iPad2Gen | iPadMini1Gen,

        RetinaIPads = iPad3Gen | iPad4Gen | iPadUnknown,
    }
    
    /// <summary>
    /// Values up to iPad4Gen line up with the flag bits above. The three Unknown entries use large
    /// values that EnumToFlags still maps onto their flag bits.
    /// </summary>
    public enum iPhoneGeneration
    {
        Unknown,
        iPhone,
        iPhone3G,
        iPhone3GS,
        iPodTouch1Gen,
        iPodTouch2Gen,
        iPodTouch3Gen,
        iPad1Gen,
        iPhone4,
        iPodTouch4Gen,
        iPad2Gen,
        iPhone4S,
        iPad3Gen,
        iPhone5,
        iPodTouch5Gen,
        iPadMini1Gen,
        iPad4Gen,
        iPhone5C,
        iPhone5S,
        iPad5Gen,
        iPadMini2Gen,
        iPhoneUnknown = 10001,
        iPadUnknown = 10002,
        iPodTouchUnknown = 10003,
    }

	/// <summary>
	/// SetToVRes casts a loop index to this enum, so the order of the first four members must match
	/// kMinimumResolutions. The h* members are aliases for the same four values.
	/// </summary>
	private enum AssetSizes
	{
        iPhone,
        iPhoneRetina,
        iPad,
		iPadRetina,
        h320 = iPhone,
        h640 = iPhoneRetina,
        h768 = iPad,
		h1536 = iPadRetina,
	}
	
	/// <summary>
	/// Each entry is the minimum screen height for the AssetSizes value at that index. Entry 0 is
	/// never compared, so any height below 480 falls to iPhone.
	/// </summary>
	private readonly int[] kMinimumResolutions = new int[] {
																	0,
																	480,
                                                                    704,
                                                                    1152
															};

    [SerializeField]
    public List<AssetData> m_assetData = null;
    
    /// <summary>
    /// Setting any of the four flag sets through its property marks the atlases dirty, so the next
    /// Update re-runs the swap.
    /// </summary>
    [SerializeField]
    private iPhoneGenerationFlags m_iPhoneFlags = iPhoneGenerationFlags.StandardIPhones;
    public iPhoneGenerationFlags iPhoneFlags
    {
        get { return m_iPhoneFlags; }
        set
        {
            m_iPhoneFlags = value;
            DirtyAtlasses();
        }
    }
    
    [SerializeField]
    private iPhoneGenerationFlags m_iPhoneRetinaFlags = iPhoneGenerationFlags.RetinaIPhones;
    public iPhoneGenerationFlags iPhoneRetinaFlags
    {
        get { return m_iPhoneRetinaFlags; }
        set
        {
            m_iPhoneRetinaFlags = value;
            DirtyAtlasses();
        }
    }
    
    [SerializeField]
    private iPhoneGenerationFlags m_iPadFlags = iPhoneGenerationFlags.StandardIPads;
    public iPhoneGenerationFlags iPadFlags
    {
        get { return m_iPadFlags; }
        set
        {
            m_iPadFlags = value;
            DirtyAtlasses();
        }
    }
    
    [SerializeField]
    private iPhoneGenerationFlags m_iPadRetinaFlags = iPhoneGenerationFlags.RetinaIPads;
    public iPhoneGenerationFlags iPadRetinaFlags
    {
        get { return m_iPadRetinaFlags; }
        set
        {
            m_iPadRetinaFlags = value;
            DirtyAtlasses();
        }
    }
    
    /// <summary>
    /// Only UpdateAtlasesEditor reads these. ForceIPhone wins over ForceIPad, and ForceRetina picks
    /// the retina variant of the winner.
    /// </summary>
    public bool ForceIPhone = true;
    public bool ForceIPad = false;
    public bool ForceRetina = false;
    
    [SerializeField]
	private bool m_shouldUpdateAtlasses = false;
	public bool ShouldUpdateAtlasses
	{
		get { return m_shouldUpdateAtlasses; }
	}
	
	public void DirtyAtlasses()
	{
		m_shouldUpdateAtlasses = true;
	}
    
	private void Awake()
	{
	    // Keeps the manager and its asset list alive across scene loads, so entries registered in
	    // an earlier scene keep being swapped.
	    DontDestroyOnLoad(gameObject);
	}
	
	private void Start()
	{
        UpdateAtlases();
	}
	
	private void Update()
	{
		if (m_shouldUpdateAtlasses)
		{
			UpdateAtlases ();
		}
	}
    
    /// <summary>
    /// Creates the list on first use, then marks the atlases dirty, so the new entry and all
    /// existing ones are set to the current size on the next Update.
    /// </summary>
    public void AddAssetData(AssetData assetData)
    {
        if (m_assetData == null)
        {
            m_assetData = new List<AssetData>();
        }
        
        if (m_assetData.Contains(assetData))
        {
            DebugLogManager.LogError(assetData + " already added!", DebugLogManager.Category.None);
        }
        
        m_assetData.Add(assetData);
        DirtyAtlasses();
    }
	
	/// <summary>
	/// Applies the size from the screen height, unloads assets nothing references any more (such as
	/// textures of replaced atlases), and forces a collection. The flag is cleared last, so a
	/// DirtyAtlasses call made during the swap is cleared too.
	/// </summary>
	private void UpdateAtlases()
	{
        UpdateAtlasesAndroid();
        
        Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		m_shouldUpdateAtlasses = false;
	}
    
    private void UpdateAtlasesEditor()
    {
        if (ForceIPhone)
        {
            if (ForceRetina)
            {
                SetToIPhoneRetina();
            }
            else
            {
                SetToIPhone();
            }
        }
        else if (ForceIPad)
        {
            if (ForceRetina)
            {
                SetToIPadRetina();
            }
            else
            {
                SetToIPad();
            }
        }
        else
        {
            SetToIPhone();
        }
    }
    
    private void UpdateAtlasesAndroid()
    {
        SetToVRes(Screen.height);
    }
    
    private void UpdateAtlasesWP8()
    {
        SetToVRes(Screen.height);
    }
    
    private IEnumerator DEBUGPrintSubroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            DEBUGTextureResourceUsage();
        }
    }
    
    public void DEBUGTextureResourceUsage()
	{
        // The comparer lowercases the live textures' own names while sorting.
        UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(typeof(Texture));
        Array.Sort(objs, delegate(UnityEngine.Object x, UnityEngine.Object y)
                         {
                             x.name = x.name.ToLower();
                             y.name = y.name.ToLower();
                             return string.Compare(x.name, y.name);
                         });
        DebugLogManager.Log(string.Empty + objs.Length + " textures allocated", DebugLogManager.LogLevel.Info, 1u);
        
        int totalRam = 0;
        foreach (UnityEngine.Object obj in objs)
        {
            if ((obj.name != null) && (obj.name != string.Empty))
            {
                totalRam += UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(obj);
                DebugLogManager.Log("obj: " + obj.name + " :: " + UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(obj), DebugLogManager.LogLevel.Info, 1u);
            }
        }
                
        DebugLogManager.Log("Total Texture Ram: " + totalRam, DebugLogManager.LogLevel.Info, 1u);
	}
	
	/// <summary>
	/// Picks the first index whose threshold exceeds vRes and uses the size one below it. 320 gives
	/// iPhone (480 &gt; 320), 640 gives iPhoneRetina (704 &gt; 640), and 768 gives iPad (1152 &gt;
	/// 768). A height of 1152 or more exceeds no threshold and uses iPadRetina.
	/// </summary>
	private void SetToVRes(int vRes)
	{
		for (int index = 1; index < kMinimumResolutions.Length; ++index)
		{
			if (kMinimumResolutions[index] > vRes)
			{
				SetToAssetSize((AssetSizes)(index - 1));
				return;
			}
		}
		
		SetToAssetSize(AssetSizes.iPadRetina);
	}
	
	private void SetToAssetSize(AssetSizes assetSize)
	{
		switch (assetSize)
		{
			case AssetSizes.iPhone:
				SetToIPhone();
				break;
			case AssetSizes.iPhoneRetina:
				SetToIPhoneRetina();
				break;
			case AssetSizes.iPad:
				SetToIPad();
				break;
			case AssetSizes.iPadRetina:
				SetToIPadRetina();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Each SetTo* method needs m_assetData to be non-null, since foreach over a null list throws.
	/// </summary>
	private void SetToIPhone()
    {
        foreach (AssetData assetData in m_assetData)
        {
            assetData.SetToIPhone();
        }
        
        NotifyAssetsSwapped();
	}

	private void SetToIPhoneRetina()
    {
        foreach (AssetData assetData in m_assetData)
        {
            assetData.SetToIPhoneRetina();
        }
        
        NotifyAssetsSwapped();
	}

	private void SetToIPad()
    {
        foreach (AssetData assetData in m_assetData)
        {
            assetData.SetToIPad();
        }
        
        NotifyAssetsSwapped();
	}

	private void SetToIPadRetina()
    {
        foreach (AssetData assetData in m_assetData)
        {
            assetData.SetToIPadRetina();
        }
        
        NotifyAssetsSwapped();
	}
    
    private void NotifyAssetsSwapped()
    {
        NGUITools.Broadcast(kAssetsSwappedMessage);
    }
    
    /// <summary>
    /// C# masks an int shift count to its low five bits. So iPhone (1) gives 1 &lt;&lt; 1, and
    /// iPhoneUnknown (10001) shifts by 10001 mod 32 = 17, giving the iPhoneUnknown flag. 10002 and
    /// 10003 likewise give bits 18 and 19.
    /// </summary>
    public static iPhoneGenerationFlags EnumToFlags(iPhoneGeneration generation)
    {
        // The flags enum enumerates from iPhone = 2
        return (iPhoneGenerationFlags)(1 << (int)generation);
    }
}
