namespace NorsaVan.app.controllers
{
    /// <summary>
    /// The steps of the scripted tune, passed as int to StartCLAutoTune.
    /// </summary>
    public enum AutoTuneActionEnum
    {
        InitialParameter,
        Run
    }
}
