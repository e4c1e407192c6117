namespace CMEMServerLib
{
    /// <summary>
    /// The display server's log levels, as its handlers pass them to CMEMManager.LogWarning; only
    /// Error and elError reach the error log.
    /// </summary>
    public enum EMLogLevel
    {
        None,
        INFO,
        All,
        Error,
        elError
    }

    public enum enumErrorCode
    {
        NoError = 0
    }

    /// <summary>
    /// How the viewer is made to show the current settings: by restarting it, or in place.
    /// </summary>
    public enum ZENMETRORefreshMode
    {
        ByRestartingViewer,
        WithoutRestarting
    }
}
