namespace BelriLor.Models
{
    /// <summary>
    /// One entry of the Game Categories page: its picture and the category's name.
    /// </summary>
    public class Gamegroup
    {
        public string image { get; set; }

        public string description { get; set; }
    }
}
