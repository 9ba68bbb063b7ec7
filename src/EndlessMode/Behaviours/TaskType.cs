/*
 * Task kinds numbered from 1, so the default value zero matches no named member.
 */
namespace EndlessMode.Behaviours
{
	public enum TaskType
	{
		Air = 1,
		Spin = 2,
		Flip = 3,
		Roll = 4,
		Speed = 5
	}
}
