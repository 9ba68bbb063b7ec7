// Stand-in for the After Effects player's frame event data: the frame now shown.
using System;

public class FrameEventArgs : EventArgs
{
	public FrameEventArgs(int frameIndex)
	{
		FrameIndex = frameIndex;
	}

	public int FrameIndex { get; private set; }
}
