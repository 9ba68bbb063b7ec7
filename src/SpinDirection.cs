/// <summary>
/// Serializable choice between spinning left or right.
/// </summary>
[System.Serializable]
public enum SpinDirection
{
    Left,
    Right
}
