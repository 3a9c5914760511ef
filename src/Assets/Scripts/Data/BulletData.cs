/// <summary>
/// Container for a bullet type enum that has no members.
/// </summary>
public class BulletData
{
    public enum BulletType { }
}
