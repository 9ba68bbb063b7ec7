/*
 * Wraps an ITrickRecordable and forwards trick-count queries to it unchanged.
 */
namespace TrickList
{
	public class TrickListItem
	{
		private ITrickRecordable _recordable;
		
		public TrickListItem (ITrickRecordable recordable)
		{
			_recordable = recordable;
		}
		
		public int GetTrickCount ()
		{
			return _recordable.GetTrickCount ();
		}
	}
}
