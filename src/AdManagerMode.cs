/// <summary>
/// Bit flags spaced four bits apart, so modes can be combined with OR.
/// </summary>
public static class AdManagerMode
{
    /// <summary> 베너  </summary>
    public const int Banner = 1 << 0;

    /// <summary> 전면형 광고 </summary>
    public const int Interstitial = 1 << 4;

    /// <summary> 동영상 광고 </summary>
    public const int Video = 1 << 8;
}
