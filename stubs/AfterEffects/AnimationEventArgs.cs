// Stand-in for the After Effects player's animation event data (start and end carry nothing).
using System;

public class AnimationEventArgs : EventArgs
{
}
