namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// Launchers for Windows tools and the search program.
/// </summary>
public interface IWindowsFunctionService
{
    void OpenCalculator();
    void OpenNotebook();
    void OpenScreenShot();
    void OpenTaskManager();
    void OpenBratelixAISearch();

    /// <summary>
    /// Starts the search bar executable at <paramref name="path"/>.
    /// </summary>
    void OpenBratelixAISearchBar(string path);
}
