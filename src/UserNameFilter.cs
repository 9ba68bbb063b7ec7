/*
 * Base for components whose FilterString maps a given user name string to a filtered one.
 */
using UnityEngine;

public abstract class UserNameFilter : MonoBehaviour
{
	public abstract string FilterString (string original);
}
