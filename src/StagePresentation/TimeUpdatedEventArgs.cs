/*
 * Event data holding a current time as a float, which can be set after construction.
 */
using System;

namespace StagePresentation 
{
  [Serializable]
  public sealed class TimeUpdatedEventArgs : EventArgs
  {
    public float CurrentTime { get; set; }
    public TimeUpdatedEventArgs()
    {
    }
  }
}
