/// <summary>
/// Two view modes with explicit values 0 and 1, so their stored integers stay fixed even if the
/// members are reordered.
/// </summary>
public enum ViewMode
{
    V_All = 0,
    V_2DOnly = 1,
}
