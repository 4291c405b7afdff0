namespace BelriLor
{
    /// <summary>
    /// What the Forms pages ask of the app that hosts them; the Android app registers its
    /// implementation with DependencyService.
    /// </summary>
    public interface NMGIGameService
    {
        void Gamemainpage();

        void Gamelistpage(string des);

        void Gamepage(string url);

        void Offlinedialog();

        void connectionpage();

        void Showtoast(string message);
    }
}
