using Android.Content;

namespace BelriLor.Droid
{
    public class NMGprefrence
    {

        public static string GetLORBEVEXLink(string key)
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
        public static void SaveLORBEVEXLink(string key, string val)
        {
                if (val != "")
                {
                    DeleteLORBEVEXLink(key);
                    Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                    Android.Content.ISharedPreferencesEditor editor = pre.Edit();
                    editor.PutString(key, val);
                    editor.Commit();
                }
        }

        public static void DeleteLORBEVEXLink(string key)
        {
            Android.Content.ISharedPreferences pre = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor editor = pre.Edit();
            editor.Remove(key);
            editor.Commit();
        }
    }
}
