/// <summary>
/// A whole-number pair: a grid size, or a cell in a grid (x the column, y the row).
/// </summary>
[System.Serializable]
public struct Int2D
{
    public int x;
    public int y;
}
