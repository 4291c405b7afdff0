/*
 * Android implementation of NMGIGameService, registered with the Forms DependencyService by this
 * attribute; most calls forward their argument to the matching MainActivity method, and
 * connectionpage does nothing.
 */
[assembly: Xamarin.Forms.Dependency(typeof(BelriLor.Droid.LORBEVEXGameServices))]

namespace BelriLor.Droid
{
    public class LORBEVEXGameServices : NMGIGameService {
        /// <summary>
        /// Read once when this object is constructed, so a later MainActivity.instance is not
        /// picked up.
        /// </summary>
        private MainActivity main = MainActivity.instance;

        public LORBEVEXGameServices() { }


        public void Gamemainpage()
        {
            main.gamemain();
        }
        public void Gamelistpage(string des)
        {
            main.gamelist(des);

        }
        public void Gamepage(string url)
        {
            main.View(url);
        }
        public void Offlinedialog()
        {
            main.offlinedialog();
        }
        public void connectionpage()
        {
        }
        public void Showtoast(string message)
        {
            main.Showtoast(message);
        }
    }
}
