/*
 * Reads, writes and removes string values in the private "MyApp" shared preferences, committing
 * each change before returning.
 */
using Android.Content;

namespace BelriLor.Droid
{
    public class NMGPreference
    {

        /// <summary>
        /// A missing key gives an empty string, never null; the "Url" key is read the same way as
        /// any other.
        /// </summary>
        public static string GetLORBEVEXValue(string key)
        {
            if (key != "Url")
            {
                Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                string result = pre.GetString(key, null);
                if (result == null)
                    return "";
                else
                    return result;
            }
            else
            {
                Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                string result_get_pref = pre.GetString(key, null);
                if (result_get_pref == null)
                {
                    return "";
                }
                else
                {
                        return result_get_pref;
                }
            }
             
        }
        /// <summary>
        /// An empty val is ignored, so this cannot clear a key; DeleteLORBEVEXValue does that. The
        /// old value is removed and the new one put, in two separate commits. A null val passes the
        /// check, and Android treats putting null as removing the key.
        /// </summary>
        public static void SaveLORBEVEXValue(string key, string val)
        {
                if (val != "")
                {
                    DeleteLORBEVEXValue(key);
                    Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                    Android.Content.ISharedPreferencesEditor editor = pre.Edit();
                    editor.PutString(key, val);
                    editor.Commit();
                }
        }

        public static void DeleteLORBEVEXValue(string key)
        {
            Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor editor = pre.Edit();
            editor.Remove(key);
            editor.Commit();
        }
    }
}
