namespace DataShare.Behaviours
{
    /// <summary>
    /// Drift state shared with the camera phone as one byte; 1 starts a drift and 0 ends it, as in
    /// the robot's drift message.
    /// </summary>
    public enum DriftStatus
    {
        End = 0,
        Begin = 1
    }
}
