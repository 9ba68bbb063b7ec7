/*
 * MonoBehaviour holding an inspector reference to a VersionChecker, with no handlers attached.
 */
using UnityEngine;

public class iOSVersionListener : MonoBehaviour
{
    [SerializeField] VersionChecker m_versionChecker;
}
