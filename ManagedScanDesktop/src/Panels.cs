namespace ManagedScanDesktop
{
    /// <summary>Which way UpdatePanel moves: to the next panel, back one, or to the destinations.</summary>
    public enum Direction
    {
        Next,
        Back,
        Mainmenu
    }

    /// <summary>The panel the main window shows, in the order the user goes through them.</summary>
    public enum CurrentPanel
    {
        Startup,
        Destination,
        Person,
        Documentarea,
        Details
    }

    public delegate void UpdatePanel(Direction direction);

    public delegate void DisplayEvents();

    public delegate void EnableBtnBack();

    public delegate void EnableBtnNext();

    public delegate void DisableBtnBack();

    public delegate void DisableBtnNext();
}
