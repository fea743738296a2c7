/*
 * Holds a registry path string and a map from lowercase culture names to edition IDs; MainWindow
 * looks up the current language in the map when the banner is clicked and falls back to the en-us
 * key.
 */
using System.Collections.Generic;

namespace AntiSpy
{
    class Constants
    {
        public Constants()
        {

        }

        public static readonly string Registry_Bool_AdvertisingInfo = "HKCU/SOFTWARE/Microsoft/Windows/CurrentVersion/AdvertisingInfo/Enabled";
        public static readonly Dictionary<string, string> EditionIdsDictionary = new Dictionary<string, string>()
        {
            {"en-us", "20518"},
            {"de-de", "20517"},
            {"nl-nl", "20519"},
            {"fr-fr", "20520"},
            {"hu-hu", "20521"},
            {"ru-ru", "20522"},
            {"pl-pl", "20523"},
            {"it-it", "20524"},
            {"es-es", "20527"},
            {"tr-tr", "20529"},
            {"ja-jp", "20531"},
            {"pt-br", "20532"},
            {"el-gr", "20535"},
        };
    }
}
