namespace Melrotra.ApplicationCommon.Localization
{
    /// <summary>
    /// Loads the translations of the current user interface culture.
    /// </summary>
    public interface ITranslationBootstrapper
    {
        void LoadLocalization();
    }
}
