using Nomad.Structures;

/// <summary>
/// A scene's holder of the hour, supplies and progress that PlaySessionManager hands in on load and
/// reads back when the scene is left.
/// </summary>
public interface IResourceSupplier
{
    int GetTimeOfDay();
    Nomad_Resources GetAvailableResources();
    int GetProgress();
    void SetTimeOfDay(int time);
    void SetResources(Nomad_Resources resources);
    void SetProgress(int value);
}
