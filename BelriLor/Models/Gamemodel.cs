/*
 * Shape of maniabox.json: each property holds the games of the category it is named after, the
 * same seven names that GameMainViewModel offers.
 */
using System.Collections.Generic;

namespace BelriLor.Models
{
    /// <summary>
    /// maniabox.json: one list of games a category.
    /// </summary>
    public class Gamemodel
    {
        public List<Gamedetails> truck { get; set; }

        public List<Gamedetails> racing { get; set; }

        public List<Gamedetails> puzzle { get; set; }

        public List<Gamedetails> sports { get; set; }

        public List<Gamedetails> arcade { get; set; }

        public List<Gamedetails> quiz { get; set; }

        public List<Gamedetails> cards { get; set; }
    }
}
