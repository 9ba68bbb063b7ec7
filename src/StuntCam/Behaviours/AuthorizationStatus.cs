/*
 * Permission state as not determined, denied or authorized; NotDetermined is the zero default.
 */
namespace StuntCam.Behaviours
{
	public enum AuthorizationStatus
	{
		NotDetermined,
		Denied,
		Authorized
	}
}
