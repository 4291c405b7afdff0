using System.ComponentModel;
using SQLite;

namespace BelriLor.Models
{
    /// <summary>
    /// One game of the local catalogue, as maniabox.json lists it and as the database keeps it.
    /// </summary>
    public class Gamedetails : INotifyPropertyChanged
    {
        private bool favourite;

        public event PropertyChangedEventHandler PropertyChanged;

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string category { get; set; }

        public string url { get; set; }

        public string Thumbnail_Large { get; set; }

        public bool isfav
        {
            get { return favourite; }
            set
            {
                favourite = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(isfavicon)));
            }
        }

        /// <summary>
        /// The favourite button's image, which follows isfav.
        /// </summary>
        [Ignore]
        public string isfavicon => isfav ? "fav.png" : "unfav.png";
    }
}
