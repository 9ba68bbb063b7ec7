/*
 * Draws an immediate-mode GUI window listing resources, built from ResourceDebugging reports only
 * when Refresh is pressed. The toggles choose which reports to include and whether memory sizes
 * are shown at the next refresh. They can also echo the text to the console.
 */
using System.Text;
using UnityEngine;


public class ResourceDebuggingUI : MonoBehaviour 
{
    [SerializeField]
    private int m_windowId = 0;

    [SerializeField]
    private Rect m_windowRect = new Rect(20, 20, 400, 500);
    
    private bool m_log = false;

    private Vector2 m_scrollPosition = Vector2.zero;
    private string m_resourceText = string.Empty;
    private bool m_showMemoryUsage = true;
    private bool m_showLoadedAssets = true;
    private bool m_showActiveAssets = true;

    void OnGUI()
    {
        // GUI.Window returns the rectangle after dragging, so storing it keeps the window where it
        // was left. m_windowId must differ from other windows drawn in the same frame.
        m_windowRect = GUI.Window(m_windowId, m_windowRect, WndProc, "ResourceManagement");
    }

    void WndProc(int windowId)
    {
        GUILayout.BeginVertical();
        DrawRefreshAndToggles();
        DrawCategoryToggles();

        // The label shows cached text, so the per-event layout calls never rebuild the report.
        m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition);
        GUILayout.Label(m_resourceText);
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUI.DragWindow();
    }

    void DrawRefreshAndToggles()
    {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Refresh Resources"))
        {
            RefreshResoruces();
        }
        m_showMemoryUsage = GUILayout.Toggle(m_showMemoryUsage, "Show Memory");
        m_log = GUILayout.Toggle(m_log, "Log");
        GUILayout.EndHorizontal();
    }

    void DrawCategoryToggles()
    {
        GUILayout.BeginHorizontal();
        m_showLoadedAssets = GUILayout.Toggle(m_showLoadedAssets, "Loaded Assets");
        m_showActiveAssets = GUILayout.Toggle(m_showActiveAssets, "Active Assets");
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Loaded assets come first, followed by a newline, then active assets. With both toggles off
    /// the text becomes empty.
    /// </summary>
    void RefreshResoruces()
    {
        StringBuilder data = new StringBuilder();
        if (m_showLoadedAssets)
        {
            data.Append(ResourceDebugging.GetLoadedResources(ResourceDebugging.ResourceTypeFlag.All, m_showMemoryUsage));
            data.Append("\n");
        }
        if (m_showActiveAssets)
        {
            data.Append(ResourceDebugging.GetActiveResources(ResourceDebugging.ResourceTypeFlag.All));
        }

        m_resourceText = data.ToString();

        if (m_log)
        {
            Debug.Log(m_resourceText);
        }
    }
}
