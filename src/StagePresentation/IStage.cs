/*
 * Stage that can start, report whether it is showing, and end with a resolution code.
 */
namespace StagePresentation {

	public interface IStage 
	{
		bool Showing { get; }
		void Start();
		void End(int resolutionCode);
	}
}
