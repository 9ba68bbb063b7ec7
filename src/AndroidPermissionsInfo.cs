/*
 * Serializable data holder pairing a permission string with a message key.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidPermissionsInfo
{
	public string permission;

	public string messageKey;
}
