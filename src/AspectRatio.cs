/// <summary>
/// Screen shapes, in the same order as the ratios table in AspectRatios.
/// </summary>
public enum AspectRatio
{
    Aspect4by3,
    Aspect3by2,
    Aspect5by3,
    Aspect16by10,
    Aspect16by9
}
