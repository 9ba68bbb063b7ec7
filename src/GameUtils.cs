/*
 * Static helpers shared by scene code: broadcasting a message, logging errors, angle arithmetic,
 * instantiating objects under a parent while keeping their local transform, resizing while keeping
 * the aspect ratio, toggling children, and getting or adding components.
 */
using System;
using UnityEngine;

[AddComponentMenu("SpheroV3/Utils/GameUtils")]
public static class GameUtils
{
    public static void Broadcast(string message, object obj)
    {
        // FindObjectsOfType returns only active loaded objects, so inactive objects are not sent
        // the message.
        GameObject[] gameObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject current in gameObjects)
        {
            // DontRequireReceiver lets objects that have no matching method ignore the message
            // without an error.
            current.SendMessage(message, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void LogError(GameObject obj, string err)
    {
        // The message is prefixed with the object's name and ") ".
        DebugLogManager.Log(obj.name + ") " + err, DebugLogManager.LogLevel.Error, 1u);
    }

	public static void EditorAssert(bool condition, string err)
	{
		if (!condition)
		{
			DebugLogManager.LogError(err, DebugLogManager.Category.None);
		}
	}
	
    public static float SubtractAnglesRadians(float angle0, float angle1)
    {
        var a = angle0 - angle1;
        // Example: 350 minus 10 is 340, then (340 + 180) % 360 - 180 gives -20.
        a = (a + Mathf.PI) % (Mathf.PI * 2) - Mathf.PI;
        return a;
    }
    public static float SubtractAnglesDegrees(float angle0, float angle1)
    {
        var a = angle0 - angle1;
        // Example: angle0 350 and angle1 10 give (340 + 180) % 360 - 180, which is -20.
        a = (a + 180) % (360) - 180;
        return a;
    }
    public static float WrapAngleDegrees(float angle)
    {
        // C# % keeps the sign of the dividend, so negative angles are corrected below; -90 becomes
        // 270, and the result is in [0, 360).
        angle %= 360;
        if (angle < 0)
        {
            angle += 360;
        }
        return angle;
    }

    public static GameObject Instantiate(Transform parent, GameObject source)
    {
        GameObject instance = (GameObject)GameObject.Instantiate(source);
        if (instance != null && parent != null)
        {
            Transform instanceTransform = instance.transform;
            // The parent is applied after instantiation with the prefab's local values kept, not
            // its world placement.
            ChangeParentsLocally(parent, instanceTransform);
        }
        return instance;
    }

    public static T Instantiate<T>(Transform parent, T source) where T : Component
    {
        T instance = (T)GameObject.Instantiate(source);
        if (instance != null && parent != null)
        {
            Transform instanceTransform = instance.transform;
            ChangeParentsLocally(parent, instanceTransform);
        }
        return instance;
    }

    public static void ChangeParentsLocally(Transform newParent, Transform obj)
    {
        Vector3 position = obj.localPosition;
        Vector3 scale = obj.localScale;
        Quaternion rotation = obj.localRotation;

        // Assigning parent keeps the world transform, so the local values saved above are restored
        // afterwards.
        obj.parent = newParent;

        obj.localPosition = position;
        obj.localScale = scale;
        obj.localRotation = rotation;
    }

    public static Vector2 ResizeMaintainAspect(Vector2 size, float newSize)
    {
        Vector2 newAspectedSize;
        // The longer side becomes newSize. Example: size (200, 100) with newSize 50 gives aspect 2
        // and a result of (50, 25).
        float aspect = size.x / size.y;
        if (aspect < 1)
        {
            newAspectedSize = new Vector2(newSize * aspect, newSize);
        }
        else
        {
            newAspectedSize = new Vector2(newSize, newSize / aspect);
        }
        return newAspectedSize;
    }

    public static void SetChildrenActive(GameObject parent, bool active)
    {
        // Only direct children are visited, but each is set recursively, so the whole subtree
        // below them changes.
        foreach (Transform child in parent.transform)
        {
            child.gameObject.SetActiveRecursively(active);
        }
    }

    public static T GetOrCreateComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    public static float GetHeadingFromDelta(float delta)
    {
        // The delta is treated as a fraction of a turn; for example 1.25 gives 450, which wraps to
        // 90.
        var heading = delta * 360f;
        heading = WrapAngleDegrees(heading);
        return heading;
    }
}
