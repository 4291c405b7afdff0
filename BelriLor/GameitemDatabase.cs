/*
 * Keeps Gamedetails rows in BelriLorGames.db3, under the local application data folder, through
 * sqlite-net; each instance opens its own async connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BelriLor.Models;
using SQLite;

namespace BelriLor
{
    /// <summary>
    /// The local game catalogue: an SQLite file in the app's local data folder.
    /// </summary>
    public class GameitemDatabase
    {
        private readonly SQLiteAsyncConnection database;

        public GameitemDatabase()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BelriLorGames.db3");
            database = new SQLiteAsyncConnection(path);
            // Blocks until the table exists; an existing table keeps its rows.
            database.CreateTableAsync<Gamedetails>().Wait();
        }

        public Task<List<Gamedetails>> GetItemsAsync(string category)
        {
            return database.QueryAsync<Gamedetails>("SELECT * FROM [Gamedetails] WHERE [category] = ?", category);
        }

        public Task<int> SaveItemAsync(Gamedetails item)
        {
            // ID 0 marks an unsaved item, which InsertAsync then gives an auto-incremented ID; any
            // other ID updates the row with that key.
            if (item.ID != 0)
            {
                return UpdateItemAsync(item);
            }
            return database.InsertAsync(item);
        }

        public Task<int> UpdateItemAsync(Gamedetails item)
        {
            return database.UpdateAsync(item);
        }
    }
}
