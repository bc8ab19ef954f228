/// <summary>
/// The hero's weapon kinds, carried by power-ups and printed by Program.
/// </summary>
public enum HeroBulletType
{
    N,
    M,
    S,
    L,
    F,
    R,
}
