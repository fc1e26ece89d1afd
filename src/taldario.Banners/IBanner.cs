namespace taldario.Banners
{
    /// <summary>
    /// An ad banner; what it shows depends on its kind.
    /// </summary>
    public interface IBanner
    {
    }
}
